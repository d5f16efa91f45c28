/*
 * Drives the screen where a user enters the resolution code, serial number and notes for one
 * service line item. InitializeAsync reads the line item from workflow data and pushes its text to
 * the adapter. It also sets device-config-driven field flags and wires a searchable code row and
 * two inputs whose callbacks rerun Validate, which sets CanContinue. ScanSerialNumber can fill the
 * serial input from a modal scan. GetResult packages the current values, so it depends on
 * InitializeAsync having run first.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Constants;
using EnumerableExtensions = TelviNix.Mobile.Extensions.EnumerableExtensions;
using StringExtensions = TelviNix.Mobile.Extensions.StringExtensions;

namespace TelviNix.Mobile.UI.Controllers;

public class EnterServiceItemDetailsController
    : BaseSecondaryWorkflowController<IEnterServiceItemDetailsAdapter, EnterServiceItemDetailsController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly DeviceConfig deviceConfig;

    private SearchableRowComponentController<DeliveryServiceReasonCode>? resolutionCodeRow;
    private DeliveryEnterQuantityOptions options = null!;
    private Input<string>? serialNumberInput;
    private Input<string>? notesInput;
    private DeliveryServiceReasonCode? resolutionCode;

    /// <summary>
    /// Both dependencies come from the IoC container, and deviceConfig keeps the Current config
    /// read once at construction.
    /// </summary>
    public EnterServiceItemDetailsController(IEnterServiceItemDetailsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // The caller must have stored the options under WorkflowOptionsKey, and later methods read
        // the line item from this field.
        options = Workflow.GetData<DeliveryEnterQuantityOptions>(Workflow.WorkflowOptionsKey);
        // A prefilled code from the line item already satisfies the resolution-code condition in
        // Validate.
        resolutionCode = options.LineItem.ResolutionCode;

        Adapter.ViewTitle = LocalizableStrings.ViewTitleServiceItemDetails;
        Adapter.ItemName = options.LineItem.ServiceProductCode.Name;
        Adapter.ItemDescription = options.LineItem.ServiceProductCode.Description;
        Adapter.Comments = options.LineItem.Comments;
        Adapter.NotesRequired = deviceConfig.NotesRequiredForServiceItems;
        // The serial field is shown for Optional or Required, but only Required makes it mandatory
        // in Validate.
        Adapter.ShowSerialNumber = deviceConfig.CollectSerialNumberForServiceItems.In(FeatureTristateOptions.Optional, FeatureTristateOptions.Required);
        Adapter.SerialNumberRequired = deviceConfig.CollectSerialNumberForServiceItems == FeatureTristateOptions.Required;

        resolutionCodeRow = new SearchableRowComponentController<DeliveryServiceReasonCode>(
            Adapter.ResolutionCode,
            Adapter,
            SearchOptions.DeliveryServiceReasonCodes(),
            new SearchableRowConfig<DeliveryServiceReasonCode>
            {
                SelectedAction = (code, keyedIn) =>
                {
                    // A new selection replaces the cached code and recomputes CanContinue.
                    resolutionCode = code;
                    Validate();
                }
            });
        resolutionCodeRow.Initialize();
        // The row shows the prefilled code, or null text when the line item has none.
        resolutionCodeRow.DisplayText = resolutionCode?.Code;

        serialNumberInput = new Input<string>(options.LineItem.SerialNumber, _ => Validate());
        notesInput = new Input<string>(options.LineItem.Notes, _ => Validate());

        Adapter.SerialNumber = serialNumberInput;
        Adapter.Notes = notesInput;
        Adapter.ScanSerialNumber = ScanSerialNumber;

        Adapter.SerialNumberMaxLength = MaxLengths.SerialNumber;

        // The first validation makes CanContinue reflect prefilled values before any edit.
        Validate();
    }

    /// <summary>
    /// CanContinue is true only when notes are present if required, a serial number is present when
    /// collection is Required, and a code is chosen. For example, with notes required, serial
    /// Optional, a code set and empty notes, the result is false.
    /// </summary>
    private void Validate()
    {
        Adapter.CanContinue =
            (!deviceConfig.NotesRequiredForServiceItems || notesInput!.Value.HasValue()) &&
            (deviceConfig.CollectSerialNumberForServiceItems != FeatureTristateOptions.Required || serialNumberInput!.Value.HasValue()) &&
            resolutionCode != null;
    }

    private async Task ScanSerialNumber()
    {
        var navOptions = new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanSerialNumber,
            ItemType = ScanItemType.SerialNumber
        };

        var results = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, navOptions);

        // Only the first scanned item is used, and an empty result or blank tag leaves the current
        // serial unchanged.
        if (results.HasItems() && results[0].TagValueOrDefault().HasValue())
        {
            serialNumberInput!.Value = results[0].TagValueOrDefault();
        }
    }

    protected override object GetResult()
    {
        // Blank notes become an empty string, while the serial number is passed as entered.
        return new ProductEntryResult
        {
            ServiceItemEntry = new ServiceItemEntry
            {
                LineNumber = options.LineItem.LineNumber,
                ResolutionCode = resolutionCode,
                SerialNumber = serialNumberInput!.Value,
                Notes = notesInput!.Value.HasValue() ? notesInput!.Value : string.Empty,
                ServiceProductCode = options.LineItem.ServiceProductCode
            }
        };
    }
}
