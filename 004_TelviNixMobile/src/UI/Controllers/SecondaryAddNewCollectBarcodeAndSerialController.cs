/*
 * Runs one step of a workflow that collects an asset tag, a serial number and, when the options
 * ask for it, an order item owner flag for a new secondary asset. Every value lives in the shared
 * Workflow data store under string keys. Each input writes back to its key and then re-runs
 * Validate, which sets CanContinue and the warning text. Tags and serials come from a modal scan
 * screen or from hardware scans, which are routed by the focused input. InitializeAsync must run
 * first, because it builds the inputs and loads the serial rule. ValidateNext checks for duplicate
 * tags, and GetResult builds the result from the stored keys.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class SecondaryAddNewCollectBarcodeAndSerialController
    : BaseSecondaryWorkflowController<ISecondaryAddNewCollectBarcodeAndSerialAdapter,
        SecondaryAddNewCollectBarcodeAndSerialController>
{
    private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
    private readonly IPreferencesManager preferencesManager = IoC.Resolve<IPreferencesManager>();

    private readonly CollectSerialNumberRuleRepository collectSerialNumberRuleRepository =
        IoC.Resolve<CollectSerialNumberRuleRepository>();

    private readonly AssetRepository assetRepository = IoC.Resolve<AssetRepository>();
    /// <summary>
    /// Read once in the constructor from the workflow options key, falling back to a default
    /// instance when none is stored, so it is never null.
    /// </summary>
    private readonly SecondaryAddNewOptions options;

    private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpec =
        IoC.Resolve<RangedTrackNumRuleSpecification>();

    private Input<ScannedItem> tagInput;
    private Input<string> serialNumberInput;
    /// <summary>
    /// Set in InitializeAsync from the rule repository for the product's asset type and the
    /// ownership. Validate reads it to decide whether an empty serial blocks continuing.
    /// </summary>
    private bool serialNumberRequired = false;
    private SecondaryAddNewRequest workflowData;
    private SearchableRowComponentController<OrderItemOwnerFlag> ownerFlagRow;

    public SecondaryAddNewCollectBarcodeAndSerialController(ISecondaryAddNewCollectBarcodeAndSerialAdapter adapter)
        : base(adapter)
    {
        options = Workflow.GetData<SecondaryAddNewOptions>(Workflow.WorkflowOptionsKey) ?? new SecondaryAddNewOptions();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = Enums.BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = Enums.RfidScanAcceptance.SingleScanOnly;

        await base.InitializeAsync();

        workflowData = Workflow.GetData<SecondaryAddNewRequest>(Workflow.WorkflowDataKey) ??
                       new SecondaryAddNewRequest();

        // Seeds the tag from the request's asset only when no tag is stored yet, so a tag already
        // in workflow data wins over the asset's tag.
        if (Workflow.GetData<ScannedItem>("SecondaryAddNew_Tag").TagValueOrDefault().DoesNotHaveValue() &&
            workflowData.Asset.TagValueOrDefault().HasValue())
        {
            Workflow.SetData("SecondaryAddNew_Tag", new ScannedItem
            {
                Tag = workflowData.Asset.Tag,
                EnteredAt = workflowData.Asset.EnteredAt
            });
        }

        // Changes are written to the workflow key before Validate runs, because Validate reads the
        // key and not the input.
        tagInput = new Input<ScannedItem>(Workflow.GetData<ScannedItem>("SecondaryAddNew_Tag"),
            item =>
            {
                Workflow.SetData("SecondaryAddNew_Tag", item);
                Validate();
            }, null);

        // The tap-to-scan hint is shown only when the user does not prefer the hardware scanner
        // and no tag is stored yet.
        if (!preferencesManager.PrefersHardwareScanner &&
            Workflow.GetData<ScannedItem>("SecondaryAddNew_Tag").TagValueOrDefault().DoesNotHaveValue())
        {
            Adapter.TagPlaceholder = LocalizableStrings.PlaceholderTapToScan;
        }

        Adapter.Tag = tagInput;
        Adapter.ScanTag = async () => await ScanTag();

        // Same seeding rule as the tag: the asset's serial fills the key only when the key is
        // still empty.
        if (Workflow.GetData<string>("SecondaryAddNew_Serial").DoesNotHaveValue() &&
            workflowData.Asset != null &&
            workflowData.Asset.SerialNumber.HasValue())
        {
            Workflow.SetData("SecondaryAddNew_Serial", workflowData.Asset.SerialNumber);
        }

        serialNumberInput = new Input<string>(Workflow.GetData<string>("SecondaryAddNew_Serial"),
            s =>
            {
                Workflow.SetData("SecondaryAddNew_Serial", s);
                Validate();
            }, null);

        Adapter.SerialNumber = serialNumberInput;
        Adapter.ScanSerialNumber = async () => await ScanSerialNumber();

        var productCode = Workflow.GetData<ProductCode>("ProductCode");
        var ownership = Workflow.GetData<Ownership>("Ownership");

        // Both values are dereferenced without a null check, so earlier steps must already have
        // stored "ProductCode" and "Ownership".
        serialNumberRequired = collectSerialNumberRuleRepository.IsSerialNumberRequiredFor(productCode.AssetTypeId, ownership.Id);
        Adapter.ShowSerialNumberRequiredIndicator = serialNumberRequired;

        #region Collect OrderItemOwnerFlag
        
        var rowOptions = new SearchableRowConfig<OrderItemOwnerFlag>
        {
            SelectedAction = (ownerFlag, keyedIn) =>
            {
                Workflow.SetData("OrderItemOwnerFlag", ownerFlag);
                Validate();
            }
        };

        // The owner flag row is built only when the option is on. Otherwise ownerFlagRow stays
        // null and Validate skips the flag check.
        if (options.CollectOrderItemOwnerFlag)
        {
            var searchOptions = SearchOptions.OwnerFlags;
            searchOptions.Required = true;
            ownerFlagRow = new SearchableRowComponentController<OrderItemOwnerFlag>(Adapter.OwnerFlagRow,
                Adapter, searchOptions, rowOptions);
            ownerFlagRow.Initialize();
            // Shows the accounting code of a flag chosen earlier. It is null when no flag is
            // stored.
            ownerFlagRow.DisplayText = Workflow.GetData<OrderItemOwnerFlag>("OrderItemOwnerFlag")?.AccountingCode;
        }

        Adapter.ShowOrderItemOwnerFlag = options.CollectOrderItemOwnerFlag;
        
        #endregion
        
        // Runs once at the end so that CanContinue reflects any seeded tag, serial and flag before
        // the user does anything.
        Validate();
    }

    /// <summary>
    /// The ranged track number rule is checked only when a tag is present, and a failure returns
    /// early with that rule's message. Otherwise continuing needs all three checks to pass. For
    /// example, with a valid tag, no serial required and the owner flag option on but no flag
    /// chosen, the flag's Id is null, so CanContinue is false.
    /// </summary>
    private void Validate()
    {
        var scannedItem = Workflow.GetData<ScannedItem>("SecondaryAddNew_Tag");
        var tagOk = scannedItem != null && scannedItem.TagValueOrDefault().HasValue();

        if (tagOk)
        {
            var assetEntry = new AssetEntry
            {
                Tag = scannedItem.Tag,
            };

            if (!rangedTrackNumRuleSpec.IsSatisfiedBy(assetEntry))
            {
                Adapter.WarningMessage = rangedTrackNumRuleSpec.ErrorMessage;
                Adapter.CanContinue = false;
                
                return;
            }
        }
        
        var serialNumberOk = !serialNumberRequired || Workflow.GetData<string>("SecondaryAddNew_Serial").HasValue();
        var orderItemOwnerFlagOk = !options.CollectOrderItemOwnerFlag || Workflow.GetData<OrderItemOwnerFlag>("OrderItemOwnerFlag")?.Id != null;
        var canContinue = tagOk && serialNumberOk && orderItemOwnerFlagOk;

        Adapter.WarningMessage = null;
        Adapter.CanContinue = canContinue;
    }

    /// <summary>
    /// Checks the stored tag against the other assets on this request first, then against locally
    /// stored assets. Each failure sets its own warning and returns false.
    /// </summary>
    protected override bool ValidateNext()
    {
        var scannedItem = Workflow.GetData<ScannedItem>("SecondaryAddNew_Tag");

        if (workflowData.OtherAssetsOnAction != null &&
            workflowData.OtherAssetsOnAction.Any(a => a.Tag.Equals(scannedItem.Tag)))
        {
            Adapter.WarningMessage = LocalizableStrings.AddNewTagAlreadyOnRecord;
            return false;
        }

        if (TagExistsLocally(scannedItem.TagValueOrDefault()))
        {
            Adapter.WarningMessage = LocalizableStrings.TagInUse.FormatUsing(scannedItem.TagValueOrDefault());
            return false;
        }

        Adapter.WarningMessage = null;
        return true;
    }

    private bool TagExistsLocally(string tag)
    {
        // The tag is scrubbed before the lookup with the same scrubbing that GetResult applies, so
        // the lookup compares the form that would be saved.
        return assetRepository.GetByTrackNum(tag.ScrubAsTagNumber()) != null;
    }

    private async Task ScanTag()
    {
        var scanOptions = new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanTag,
            ItemType = ScanItemType.Tag,
        };

        // The modal returns a list of scanned items. Only the first is used, and only when it
        // carries a tag value.
        var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter,
            MobileViews.ScanItems, scanOptions);
        if (result.HasItems() && result[0].TagValueOrDefault().HasValue())
        {
            tagInput.Value = result[0];
        }
    }

    private async Task ScanSerialNumber()
    {
        var scanOptions = new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanSerialNumber,
            ItemType = ScanItemType.SerialNumber,
        };

        var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter,
            MobileViews.ScanItems, scanOptions);
        // The serial text arrives in the scanned item's tag value, so TagValueOrDefault is read
        // here too.
        if (result.HasItems() && result[0].TagValueOrDefault().HasValue())
        {
            serialNumberInput.Value = result[0].TagValueOrDefault();
        }
    }

    /// <summary>
    /// Routes the scan by the focused field. With any other focus the user gets negative feedback
    /// and nothing is stored.
    /// </summary>
    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        switch (Adapter.FocusedInput)
        {
            case Enums.EnterAssetsInputs.Tag:
                ParseTagHardwareScan(value);
                break;

            case Enums.EnterAssetsInputs.SerialNumber:
                ParseSerialHardwareScan(value);
                break;

            default:
                NotifyUser(false);
                break;
        }

        // Completes the async method without any real awaiting.
        await Task.FromResult(true);
    }

    private void ParseTagHardwareScan(string value)
    {
        var scannedItemSpec = IoC.Resolve<ScannedItemSpecificationFactory>()
            .SpecificationFor(ScanItemType.Tag);
        var scannedItem = ScannedItem.FromHardwareScan(value);

        if (scannedItemSpec.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
        {
            tagInput.Value = scannedItem;
            NotifyUser(true);
            // A valid tag moves focus to the serial field, and a valid serial moves it back to the
            // tag field, so two scans in a row can fill both fields.
            Adapter.FocusedInput = Enums.EnterAssetsInputs.SerialNumber;
        }
        // tag was scanned, but invalid
        else
        {
            // The specification's own message is shown when it gives one, and the generic invalid
            // tag message otherwise.
            Adapter.ShowToast(scannedItemSpec.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidAssetTagErrorMessage);
            NotifyUser(false);
        }
    }

    private void ParseSerialHardwareScan(string value)
    {
        var scannedItemSpec = IoC.Resolve<ScannedItemSpecificationFactory>()
            .SpecificationFor(ScanItemType.SerialNumber);
        var scannedItem = ScannedItem.FromHardwareScan(value);

        if (scannedItemSpec.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
        {
            serialNumberInput.Value = scannedItem.TagValueOrDefault();
            NotifyUser(true);
            Adapter.FocusedInput = Enums.EnterAssetsInputs.Tag;
        }
        // serial number was scanned, but invalid
        else
        {
            Adapter.ShowToast(scannedItemSpec.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidSerialNumberErrorMessage);
            NotifyUser(false);
        }
    }

    protected override string GetNextLabel()
    {
        return LocalizableStrings.MenuSave;
    }

    protected override object GetResult()
    {
        var scannedItem = Workflow.GetData<ScannedItem>("SecondaryAddNew_Tag");
        // Scrubs the tag value in place on the item read from workflow data before it goes into
        // the result.
        if (scannedItem.TagValueOrDefault().HasValue())
        {
            scannedItem.Tag.Value = scannedItem.TagValueOrDefault().ScrubAsTagNumber();
        }

        var productCode = Workflow.GetData<ProductCode>("ProductCode");
        var ownership = Workflow.GetData<Ownership>("Ownership");
        var owner = Workflow.GetData<Holder>("OwnerHolder");
        var ownerFlag = Workflow.GetData<OrderItemOwnerFlag>("OrderItemOwnerFlag");

        // The serial is scrubbed as it is copied. OrderItemOwnerFlagId is null when no flag was
        // stored, for example when the option is off.
        var result = new SecondaryAddNewResult(new AssetEntry
            {
                EnteredAt = scannedItem.EnteredAt,
                Tag = scannedItem.Tag,
                SerialNumber = Workflow.GetData<string>("SecondaryAddNew_Serial").ScrubAsSerialNumber(),
                ProductCode = productCode,
                OrderItemOwnerFlagId = ownerFlag?.Id
            }, ownership, owner);

        return result;
    }
}
