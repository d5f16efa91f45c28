/*
 * Lets the user pick the holder that owns the assets on the current action, storing the choice as
 * OwnerHolder action data. The list starts at any holder already stored. Continue is blocked only
 * when device configuration marks the owner holder as required. Each pick is saved for crash
 * recovery.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectOwnedByHolderController : BaseActionController<ISelectOwnedByHolderAdapter, IAction, SelectOwnedByHolderController>
    {
        private readonly DeviceConfig deviceConfig;
        private SearchableListComponentController searchableListComponent;

        public SelectOwnedByHolderController(ISelectOwnedByHolderAdapter adapter) : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            // Whether the owner is required is passed into the holder search options.
            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, SearchOptions.OwnedByHoldersHolders(deviceConfig.OwnerHolderSetting == OwnedByCustomerType.Required));
            await searchableListComponent.Initialize(ItemSelected, selectedItemId: Action.GetActionData<Holder>(ActionDataType.OwnerHolder)?.TId);

            Validate();

            await this.InitializeVoiceEntryAsync<ISelectOwnedByHolderAdapter>(Adapter);
        }

        private void Validate()
        {
            if (deviceConfig.OwnerHolderSetting == OwnedByCustomerType.Required)
            {
                var holder = Action.GetActionData<Holder>(ActionDataType.OwnerHolder);

                // A holder counts only when its TId is -1 or higher.
                Adapter.CanContinue = holder != null && holder.TId >= -1;
            }
            else
            {
                Adapter.CanContinue = true;
            }
        }

        private void ItemSelected(SearchItem item)
        {
            // A null item or non-holder object stores null, which disables Continue when an owner
            // is required.
            var holder = item?.RawObject?.CastAs<Holder>();
            Action.SetActionData(ActionDataType.OwnerHolder, holder);
            Validate();
            SaveCrashRecovery();
        }
    }
}
