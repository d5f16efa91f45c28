using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The barcode and serial number of an asset that is not known yet (CollectUnknownAssetInfo), typed or scanned,
/// starting from the entry's own (the workflow's options). The barcode must be a valid asset tag, and the serial
/// number is required where the options say so. The result, an AssetPropertyInfoResult, gives the entry both.
/// </summary>
public class SecondaryCollectBarcodeAndSerialController
    : BaseSecondaryWorkflowController<ISecondaryCollectBarcodeAndSerialAdapter, SecondaryCollectBarcodeAndSerialController>
{
    private readonly ICollectBarcodeAndSerialOptions options;
    private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
    private readonly ValidAssetTagSpecification validAssetSpec = IoC.Resolve<ValidAssetTagSpecification>();
    private Input<ScannedItem> tagInput;
    private Input<string> serialNumberInput;

    public SecondaryCollectBarcodeAndSerialController(ISecondaryCollectBarcodeAndSerialAdapter adapter) : base(adapter)
    {
        options = Workflow.GetData<ICollectBarcodeAndSerialOptions>(Workflow.WorkflowOptionsKey);
    }

    private ICollectBarcodeAndSerialComponentAdapter Component => Adapter.CollectBarcodeAndSerialComponent;

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;

        await base.InitializeAsync();

        tagInput = new Input<ScannedItem>(options.Tag, tag =>
        {
            options.Tag = tag;
            Validate();
        });
        serialNumberInput = new Input<string>(options.SerialNumber, serialNumber =>
        {
            options.SerialNumber = serialNumber;
            Validate();
        });
        Component.TagInput = tagInput;
        Component.SerialNumberInput = serialNumberInput;
        Component.ScanTag = () => Scan(LocalizableStrings.ViewTitleScanTag, ScanItemType.Tag, item => tagInput.Value = item);
        Component.ScanSerialNumber = () => Scan(LocalizableStrings.ViewTitleScanSerialNumber, ScanItemType.SerialNumber,
            item => serialNumberInput.Value = item.TagValueOrDefault().ScrubAsSerialNumber());
        Component.ShowTagRequiredIndicator = true;
        Component.ShowSerialNumberRequiredIndicator = options.SerialNumberRequired;
        Validate();
    }

    private void Validate()
    {
        var tag = options.Tag.TagValueOrDefault();
        var tagOk = tag.HasValue() && validAssetSpec.IsSatisfiedBy(new AssetEntry { Tag = new Tag { Value = tag } });
        Component.WarningMessage = tag.HasValue() ? validAssetSpec.ErrorMessage : null;
        Adapter.CanContinue = tagOk && (!options.SerialNumberRequired || options.SerialNumber.HasValue());
    }

    private async Task Scan(string title, ScanItemType itemType, Action<ScannedItem> scanned)
    {
        var scanOptions = new ScanItemsOptions { Title = title, ItemType = itemType };
        var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, scanOptions);
        if (result.HasItems() && result[0].TagValueOrDefault().HasValue())
        {
            scanned(result[0]);
        }
    }

    /// <summary>
    /// A scan of the device's scanner goes to the field that has the focus.
    /// </summary>
    protected override Task HardwareScanReceived(string value, TagType tagType)
    {
        switch (Component.FocusedInput)
        {
            case EnterAssetsInputs.Tag:
                tagInput.Value = ScannedItem.FromHardwareScan(value);
                break;
            case EnterAssetsInputs.SerialNumber:
                serialNumberInput.Value = value.ScrubAsSerialNumber();
                break;
            default:
                NotifyUser(false);
                return Task.CompletedTask;
        }

        NotifyUser(true);
        return Task.CompletedTask;
    }

    protected override object GetResult()
    {
        // Next is only allowed with a tag, which is scrubbed to its track number form.
        options.Tag.Tag.Value = options.Tag.TagValueOrDefault().ScrubAsTagNumber();
        return new AssetPropertyInfoResult { Tag = options.Tag.Tag, SerialNumber = options.SerialNumber.ScrubAsSerialNumber() };
    }
}
