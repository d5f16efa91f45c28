/*
 * Configures a delivery-style action for taking assets back from a customer. Entry runs in
 * return-only mode, the customer row shows the stored holder's full name, and scanning fetches
 * container children. Product code search is offered only when MaxNSUserCanEnterAtATime is above
 * zero; a value of 0 gives no product search.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions
{
    public class ReturnAssetsAction : BaseDeliveryAction
    {
        private readonly DeviceConfig deviceConfig;

        public ReturnAssetsAction(
            MobileAction action,
            ActionConfig config,
            ActionState state,
            IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        public override EnterAssetsOptions EnterAssetsOptions =>
            new EnterAssetsOptions
            {
                Rows = new[]
                {
                    new LabelValueRow
                    {
                        Label = action => LocalizableStrings.LabelCustomer,
                        Value = action => action.GetActionData<Holder>(ActionDataType.Holder).FullName
                    }
                },
                ScanOptions = new AssetsEntryOptions
                {
                    ProductSearchType = this.deviceConfig.MaxNSUserCanEnterAtATime > 0
                        ? ProductSearchTypes.ActiveProductCodes
                        : ProductSearchTypes.None,
                    EntryMode = AssetEntryMode.ReturnOnly,
                    AllowSecondaryAddNew = this.deviceConfig.DeliveryEnableSecondaryAddNew,
                    FetchContainerChildren = true
                }
            };

        /// <summary>
        /// Mirrors the EntryMode in the scan options, so both report return-only.
        /// </summary>
        public override AssetEntryMode EntryMode => AssetEntryMode.ReturnOnly;
    }
}
