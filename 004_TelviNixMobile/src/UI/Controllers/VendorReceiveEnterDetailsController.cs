using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The vendor receipt's details, before its assets are entered: the lot number (typed or scanned) where the
/// device collects it, the purchase order as the device asks for it, and the expiration date where the device
/// shows it, all kept on the action that the record is made from. The receipt's lot number rules
/// (LotNumberConfig) say whether the lot number is required; unless it is collected without validation, it
/// must match one of the device's lot number formats.
/// </summary>
public class VendorReceiveEnterDetailsController : BaseActionController<IVendorReceiveEnterDetailsAdapter, VendorReceiveAction, VendorReceiveEnterDetailsController>
{
    private readonly DeviceConfig deviceConfig;
    private readonly INavigationProvider navigationProvider;
    private LotNumberConfig lotNumberConfig;
    private Input<ScannedItem> lotNumberInput;
    private Input<ScannedItem> purchaseOrderInput;

    public VendorReceiveEnterDetailsController(IVendorReceiveEnterDetailsAdapter adapter) : base(adapter)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    private bool PurchaseOrderRequired => deviceConfig.ReceiveFromVendorCollectPurchaseOrder == FeatureTristateOptions.Required;

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        lotNumberConfig = LotNumberConfig.CreateFromAction(Action);
        Adapter.ShowLotNumber = deviceConfig.ReceiveFromVendorCollectLotNumber != CollectionRulesEnum.DoNotCollect;
        Adapter.ShowLotNumberRequiredIndicator = lotNumberConfig.IsRequired;
        Adapter.ShowPurchaseOrder = deviceConfig.ReceiveFromVendorCollectPurchaseOrder != FeatureTristateOptions.Hidden;
        Adapter.ShowPurchaseOrderRequiredIndicator = PurchaseOrderRequired;
        Adapter.ShowExpirationDate = deviceConfig.ShowExpirationDate;

        lotNumberInput = new Input<ScannedItem>(Action.LotNumber, lotNumber =>
        {
            Action.LotNumber = lotNumber;
            Validate();
        });
        Adapter.LotNumber = lotNumberInput;
        Adapter.ScanLotNumber = () => Scan(lotNumberInput, LocalizableStrings.ViewTitleScanLotNumber, ScanItemType.LotNumber);
        Adapter.ValidateLotNumber = (value, showWarning) => Adapter.WarningMessage = showWarning ? WarningFor(value) : null;

        purchaseOrderInput = new Input<ScannedItem>(Action.PurchaseOrder.NullOr(po => ScannedItem.WithTag(po, EntryMethod.Manual), null), purchaseOrder =>
        {
            Action.PurchaseOrder = purchaseOrder.TagValueOrDefault();
            Validate();
        });
        Adapter.PurchaseOrder = purchaseOrderInput;
        Adapter.ScanPurchaseOrder = () => Scan(purchaseOrderInput, LocalizableStrings.LabelPurchaseOrder, ScanItemType.Any);

        Adapter.ExpirationDate = new Input<DateTime?>(Action.ExpirationDate, date => Action.ExpirationDate = date);
        Validate();
    }

    private void Validate()
    {
        Adapter.CanContinue = !Action.IsMissingRequiredLotNumber && (!PurchaseOrderRequired || Action.PurchaseOrder.HasValue());
    }

    /// <summary>
    /// An empty lot number is only wrong when one is required; any other must match one of the lot number formats
    /// unless the device collects it without validation.
    /// </summary>
    private string WarningFor(string lotNumber)
    {
        if (lotNumber.DoesNotHaveValue())
        {
            return lotNumberConfig.IsRequired ? LocalizableStrings.LotNumberRequired : null;
        }

        return deviceConfig.ReceiveFromVendorCollectLotNumber == CollectionRulesEnum.CollectWithoutValidation ||
               PatternMatching.MatchesAnyPattern(lotNumberConfig.LotNumberFormats, lotNumber)
            ? null
            : lotNumberConfig.InvalidLotNumberMessage.ValueOr(LocalizableStrings.InvalidLotNumberErrorMessage);
    }

    private async Task Scan(Input<ScannedItem> input, string title, ScanItemType itemType)
    {
        var options = new ScanItemsOptions { Title = title, ItemTypes = new[] { itemType } };
        var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);
        if (result.HasItems() && result[0].TagValueOrDefault().HasValue())
        {
            input.Value = result[0];
        }
    }

    protected override bool ValidateNext()
    {
        var warning = WarningFor(Action.LotNumber.TagValueOrDefault());
        Adapter.WarningMessage = warning;
        return warning == null;
    }
}
