/*
 * Runs a secondary workflow step that collects dynamic form fields and, when the options ask for
 * it, a serial number. A serial can be typed, picked in the scan modal, or arrive from a hardware
 * or simulated scan. Every path writes serialNumberInput, whose change callback recomputes
 * CanContinue, and the form component's field events trigger the same recompute. GetResult
 * packages the serial and the field values keyed by field Id. Cancel goes through without a prompt
 * when the current action already holds every value; otherwise the user must confirm.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers;

public class CollectMissingPropertiesController : BaseSecondaryWorkflowController<ICollectMissingPropertiesAdapter, CollectMissingPropertiesController>
{
    private readonly CollectMissingPropertiesOptions options;
    private readonly INavigationProvider navigationProvider;
    private DynamicFormComponentController dynamicFormComponentController;
    private Input<string> serialNumberInput;

    public CollectMissingPropertiesController(ICollectMissingPropertiesAdapter adapter, CollectMissingPropertiesOptions options) : base(adapter)
    {
        this.options = options;
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    public static void Create(ICollectMissingPropertiesAdapter adapter, CollectMissingPropertiesOptions options)
    {
        new CollectMissingPropertiesController(adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.CollectSerialNumber = options.ShouldCollectSerialNumber;
        // Every change to the serial, whatever its source, re-runs SetCanContinue.
        serialNumberInput = new Input<string>(null, s => SetCanContinue());
        Adapter.SerialNumber = serialNumberInput;
        Adapter.ScanSerialNumber = ScanSerialNumber;
        // Simulated scans use the same parsing as hardware scans, so both validate and give the
        // same feedback.
        Adapter.OnSimulatedScan = (scan) =>
        {
            ParseSerialHardwareScan(scan);

            return Task.CompletedTask;
        };

        var componentOptions = new DynamicFormComponentOptions()
        {
            DisplayIndex = int.MinValue, // any negative number will display the missing properties collect view at the top regardless of other displayable async tasks (like adding a new serial inventory)
            FormFields = options.FormFields
        };

        // The callbacks are set in the initializer, before Initialize runs.
        dynamicFormComponentController = new DynamicFormComponentController(Adapter.DynamicFormComponent, Adapter, componentOptions)
        {
            OnFormFieldInitialized = (dff) => SetCanContinue(),
            OnFormFieldUpdated = (dff) => SetCanContinue()
        };
        dynamicFormComponentController.Initialize();

        // Sets the starting state explicitly, which covers a form with no fields and therefore no
        // field callbacks.
        SetCanContinue();
    }

    private void SetCanContinue()
    {
        // Example: two fields, both set, with serial collection on and the serial still empty
        // gives false. With serial collection off, only the fields count.
        Adapter.CanContinue = dynamicFormComponentController.DynamicFormFields.All(dff => dff.HasBeenSet) && (!options.ShouldCollectSerialNumber || serialNumberInput.Value.HasValue());
    }

    private async Task ScanSerialNumber()
    {
        var scanOptions = new ScanItemsOptions()
        {
            Title = LocalizableStrings.ViewTitleScanSerialNumber,
            ItemType = ScanItemType.SerialNumber
        };
        var results = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, Infrastructure.Interfaces.MobileViews.ScanItems, scanOptions);

        // Only the first scanned result is used. An empty result list or a blank tag leaves the
        // input unchanged.
        if (results.HasItems() && results[0].TagValueOrDefault().HasValue())
        {
            serialNumberInput.Value = results[0].TagValueOrDefault();
        }
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        ParseSerialHardwareScan(value);

        await Task.FromResult(true);
    }

    private void ParseSerialHardwareScan(string value)
    {
        // The serial-number specification decides whether a hardware scan is accepted. Rejected
        // scans show a toast and get failure feedback instead of changing the input.
        var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.SerialNumber);
        var scannedItem = ScannedItem.FromHardwareScan(value);

        if (specification.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
        {
            serialNumberInput.Value = scannedItem.TagValueOrDefault();
            NotifyUser(true);
        }
        else
        {
            // Uses the generic invalid-serial message when the specification gives no localized
            // message for this scan.
            Adapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidSerialNumberErrorMessage);

            NotifyUser(false);
        }
    }

    protected override object GetResult()
    {
        var dynamicFormFieldValues = dynamicFormComponentController.DynamicFormFields
            .ToDictionary(field => field.Id, field => field.ToDynamicFormFieldValue());

        return new CollectMissingPropertiesResult()
        {
            CollectedSerialNumber = options.ShouldCollectSerialNumber ? serialNumberInput.Value : null,
            CollectedProperties = dynamicFormFieldValues
        };
    }

    protected override async Task<bool> ValidateCancelAsync()
    {
        // Checks the values stored on the current action, not the form's unsaved edits, so
        // cancelling loses nothing already saved.
        if (HasAllValues)
        {
            return true;
        }

        if (await Adapter.ConfirmAsync(LocalizableStrings.Warning,
                                       LocalizableStrings.ConfirmCancelMissingPropertiesCollection,
                                       LocalizableStrings.Yes,
                                       LocalizableStrings.No))
        {
            // A confirmed cancel plays the scan-failed sound before closing.
            Adapter.PlaySound(Enums.Sound.ScanFailed);

            return true;
        }

        return false;
    }

    /// <summary>
    /// A form field counts as present when the current action has a value for its
    /// CustomAssetInfoTypeId.
    /// </summary>
    private bool HasAllValues => options.FormFields.All(ff => AppData.CurrentAction.HasDynamicFormValueFor(ff.Config.CustomAssetInfoTypeId)) && SerialNumberCollectedOrNotNeeded;

    private bool SerialNumberCollectedOrNotNeeded => !options.ShouldCollectSerialNumber || serialNumberInput.Value.HasValue();

    public void ReleaseResources()
    {
        // HasAllValues reads this list, so the cancel check should not run after this call.
        options.FormFields = null;
    }
}
