/*
 * Drives an asset-entry screen for a vendor receive action, reading the current device config and
 * shared app data once at construction. After base initialization it sets the adapter's scan rules
 * (hardware barcode scans when preferred, single RFID scans only) and wires the save-and-add-more
 * handler. That handler writes a transfer request built from the current action into app data,
 * then advances with Next. Refresh and ValidateNextAsync both act on a missing required lot
 * number: one shows a warning, the other can block advancing.
 */
using System.Threading.Tasks;

using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class VendorReceiveEnterAssetsOnlineController : BaseEnterAssetsController<IVendorReceiveEnterAssetsOnlineAdapter, VendorReceiveAction, VendorReceiveEnterAssetsOnlineController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly AppData appData;

        public VendorReceiveEnterAssetsOnlineController(IVendorReceiveEnterAssetsOnlineAdapter adapter)
            : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            appData = IoC.Resolve<AppData>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
            Adapter.SaveAndAddMore = SaveAndAddMore;
        }

        private async Task SaveAndAddMore()
        {
            // The request is stored before Next() so its values are already in app data when the
            // next step runs.
            appData.Set("transferActionRequest", new TransferActionRequest
            {
                ActionId = Action.ActionId,
                AssetFamily = Action.AssetFamily,
                ProductCode = Action.ProductCode,
                PurchaseOrder = Action.GetActionData<string>(ActionDataType.PurchaseOrder),
            });
            await Next();
        }

        protected override void Refresh()
        {
            base.Refresh();
            // A null Action counts as no missing lot number, so the warning is cleared rather than
            // thrown on.
            Adapter.WarningMessage = Action?.IsMissingRequiredLotNumber ?? false
                ? LocalizableStrings.LotNumberRequired
                : null;
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // Only the With and With_And_Without_PoNumbers receive types block here; with any
            // other type, a missing lot number still falls through to base validation.
            if (deviceConfig.VendorReceiveType.In(VendorReceiveTypes.With, VendorReceiveTypes.With_And_Without_PoNumbers) && Action.IsMissingRequiredLotNumber)
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.LotNumberRequiredPleaseGoBack);
                return false;
            }

            return await base.ValidateNextAsync();
        }
    }
}
