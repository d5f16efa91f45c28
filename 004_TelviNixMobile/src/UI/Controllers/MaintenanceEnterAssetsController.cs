/*
 * Drives asset entry for a standard maintenance action. Before the base initialization, it
 * registers up to two optional menu items based on device config: key-field entry and add-new.
 * Switching to key-field mode stores a TransferActionRequest in AppData and cancels the current
 * action. The request carries over the maintenance type, holder and location. Any change to the
 * asset list clears the selected sub-actions.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class MaintenanceEnterAssetsController : BaseEnterAssetsController<IMaintenanceEnterAssetsAdapter, StandardMaintenanceAction, MaintenanceEnterAssetsController>
    {
        private readonly AppData appData;
        private readonly DeviceConfig deviceConfig;
        private readonly MaintenanceActionDecorator decorator;

        public MaintenanceEnterAssetsController(IMaintenanceEnterAssetsAdapter adapter)
            : base(adapter)
        {
            appData = IoC.Resolve<AppData>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            decorator = new MaintenanceActionDecorator(Action);
        }

        protected override async Task InitializeAsync()
        {
            // Both menu items are registered before base.InitializeAsync runs; each one's enabled
            // state is checked through its ShouldEnableMenuItem delegate.
            if (deviceConfig.EnableMaintenanceKeyFieldVerification)
            {
                Adapter.AddConditionalMenuItem(
                    new ConditionalMenuItem
                    {
                        Label = LocalizableStrings.MenuItemEnterKeyFields,
                        MenuAction = SwitchToKeyFieldMode,
                        ShouldEnableMenuItem = ShouldEnableKeyFieldsMenuItem
                    });
            }

            if (deviceConfig.MaintenanceEnableAddNew)
            {
                Adapter.AddConditionalMenuItem(new ConditionalMenuItem
                {
                    Label = LocalizableStrings.AddNewAssetMenuItem,
                    MenuAction = AddNew,
                    ShouldEnableMenuItem = ShouldEnableAddNewMenuItem
                });
            }

            await base.InitializeAsync();
        }

        private void AddNew()
        {
            // Starts an Add child action with saveAssets set to true.
            StartChildAction(ActionType.Add, saveAssets: true);
        }


        private bool ShouldEnableKeyFieldsMenuItem()
        {
            // Enabled only while no assets have been entered, because switching modes cancels the
            // current action.
            return Action.Assets.None();
        }

        private bool ShouldEnableAddNewMenuItem()
        {
            return Action.CanAddAdditionalAssets;
        }

        public void SwitchToKeyFieldMode()
        {
            // Copies maintenance type, holder, keyed-in holder and location from the decorator so
            // the key-field action starts with the same context.
            var request = new TransferActionRequest
            {
                ActionId = 49,
                ActionSubType = ActionSubType.MaintenanceWithKeyFields,
                MaintenanceType = decorator.MaintenanceType,
                StartingView = MobileViews.CollectBarcodeAndSerial,
                Holder = decorator.Holder,
                KeyedInHolder = decorator.KeyedInHolder,
                Location = decorator.Location 
            };

            // Stored under this key before the cancel call, so the request already exists once the
            // current action is cancelled.
            appData.Set("transferActionRequest", request);
            WorkflowNavigation.CancelAction(Adapter);
        }

        protected override void AfterAssetRemoved()
        {
            // After a removal, the decorator clears missing properties first, then any chosen
            // sub-actions are cleared because the asset set changed. A null SelectedSubActions is
            // left as is.
            decorator.ClearMissingProperties();

            Action.SelectedSubActions?.Clear();
            base.AfterAssetRemoved();
        }

        protected override void AfterAssetsAdded()
        {
            // Same sub-action reset as on removal, with the base handler called last.
            Action.SelectedSubActions?.Clear();
            base.AfterAssetsAdded();
        }
    }
}
