/*
 * Workflow action that adds a container. The constructor resolves preferences, the containers
 * service and the current device config. Saving asks ContainersService to create an add-container
 * record using the session's default location. The SelectOwnerHolder step is allowed only when
 * device settings and ownership call for it.
 */
namespace TelviNix.Mobile.UI.Actions
{
    using System.Threading.Tasks;
    using Core.Services;
    using Infrastructure;
    using Infrastructure.Interfaces;
    using Models;
    using Newtonsoft.Json;

    public class AddContainerAction : PersistedAction, IAddNewItemAction
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly ContainersService containersService;
        private readonly DeviceConfig deviceConfig;

        public bool ValidatesTagOnline => true;
        public bool AllowManualInputForSerialNumber => deviceConfig.EnableCrossRefEntryOnAddContainer;
        public bool UseContainerTerms => true;

        public AddContainerAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
        {
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            containersService = IoC.Resolve<ContainersService>();

            var deviceConfigManager = IoC.Resolve<IDeviceConfigManager>();
            // The device config is read once, here, and the getters above and CanNavigateTo use
            // this captured value.
            deviceConfig = deviceConfigManager.Current;
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            // A missing default location id becomes 0 through GetValueOrDefault, and that 0 is
            // still passed to record creation.
            var defaultLocationTId = preferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();
            await containersService.CreateAddContainerRecord(this, defaultLocationTId);
        }

        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (!base.CanNavigateTo(step))
            {
                return false;
            }

            if (step.View == MobileViews.SelectOwnerHolder)
            {
                // Whenever this step is skipped, OwnerHolder is cleared first so a holder picked
                // earlier doesn't stay in the action data. Ownership is read without a null check,
                // so it must be set before this step is evaluated.
                if (deviceConfig.OwnerHolderSetting == OwnedByCustomerType.Disabled)
                {
                    SetActionData(ActionDataType.OwnerHolder, (Holder)null);
                    return false;
                }

                var ownership = GetActionData(ActionDataType.Ownership);
                if (ownership.OwnershipTypeId != OwnershipTypes.CustomerOwned)
                {
                    SetActionData(ActionDataType.OwnerHolder, (Holder)null);
                    return false;
                }
            }

            return true;
        }
    }
}
