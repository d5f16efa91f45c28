/*
 * Models a persisted action that records materials against a container. The container and the list
 * of recorded materials are kept in the action's data store under separate keys. Saving hands the
 * whole action to the containers service, which creates the record. The service is resolved from
 * the IoC container in the constructor, so it must be registered before any instance is built.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
    public class RecordMaterialsAction : PersistedAction, IEnterContainerAction, IRecordMaterialsAction
    {
        private const string RecordMaterialsDataKey = "RecordMaterials";
        private readonly ContainersService containersService;

        public RecordMaterialsAction(MobileAction action,
                                     ActionConfig config,
                                     ActionState state,
                                     IGeolocationService geolocationService)
            : base(action,
                   config,
                   state,
                   geolocationService)
        {
            this.containersService = IoC.Resolve<ContainersService>();
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await this.containersService.CreateRecordMaterialRecord(this);
        }

        public ContainerEntry Container
        {
            get => this.GetActionData<ContainerEntry>(ActionDataType.Container);
            set => this.SetActionData(ActionDataType.Container, value);
        }

        public List<RecordMaterials> RecordMaterials
        {
            // The materials list is stored under a plain string constant, while Container uses an
            // ActionDataType key.
            get => this.GetActionData<List<RecordMaterials>>(RecordMaterialsAction.RecordMaterialsDataKey);
            set => this.SetActionData(RecordMaterialsAction.RecordMaterialsDataKey, value);
        }
    }
}
