/*
 * Base class for sort-container actions. It keeps the container, the last loaded container asset
 * id, the over-capacity details and the record materials in the action's persisted data under
 * fixed keys, and saves by handing itself to ContainersService. Navigation to the over-capacity
 * confirmation is allowed only when over-capacity assets exist. The scan screen closes when the
 * container changes, and child action results are dispatched by numeric code.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Actions
{
    public abstract class BaseSortContainerAction : PersistedAction, IHasLastKnownItemCount, IAction, IEnterContainerAction
    {
        private readonly ContainersService containersService;
        public abstract bool AllowsNotScannedsAndHardGoods { get; }
        /// <summary>
        /// Keys for values kept in the action data; Container uses ActionDataType.Container instead
        /// of a string key.
        /// </summary>
        private const string RecordMaterialsDataKey = "RecordMaterials";
        private const string LastLoadedContainerAssetIdDataKey = "LastLoadedContainerAssetId";
        private const string OverCapacityDetailsDataKey = "OverCapacityDetailsDataKey";


        protected BaseSortContainerAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
                       : base(action, config, state, geolocationService)
        {
            // Resolved once at construction; SaveAsync depends on it.
            containersService = IoC.Resolve<ContainersService>();
        }

        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (!base.CanNavigateTo(step))
            {
                return false;
            }

            // A null OverCapacityDetails or a null list makes the lifted comparison false, so the
            // confirmation step is blocked exactly as it is for an empty list.
            if (step.View == MobileViews.ConfirmOverCapacity && !(OverCapacityDetails?.OverCapacityAssets?.Count > 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saving is delegated entirely to CreateSortContainerRecord, which receives this whole
        /// action.
        /// </summary>
        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await containersService.CreateSortContainerRecord(this);
        }

        public ContainerEntry Container
        {
            get => GetActionData<ContainerEntry>(ActionDataType.Container);
            set => SetActionData(ActionDataType.Container, value);
        }

        /// <summary>
        /// Nullable and null until set; it is compared with Container.AssetId before the scan
        /// screen is dismissed.
        /// </summary>
        public int? LastLoadedContainerAssetId
        {
            get => GetActionData<int?>(LastLoadedContainerAssetIdDataKey);
            set => SetActionData(LastLoadedContainerAssetIdDataKey, value);
        }

        public OverCapacityDetails OverCapacityDetails
        {
            get => GetActionData<OverCapacityDetails>(OverCapacityDetailsDataKey);
            set => SetActionData(OverCapacityDetailsDataKey, value);
        }


        public List<RecordMaterials> RecordMaterials
        {
            get => GetActionData<List<RecordMaterials>>(RecordMaterialsDataKey);
            set => SetActionData(RecordMaterialsDataKey, value);
        }

        public override bool ShouldDismissAssetScanOrKeyboardScreen(AssetsEntryOptions assetsEntryOptions, List<ItemEntryResult> assetEntryResults, List<AssetEntry> existingAssetEntries, decimal existingNonSerializedCount)
        {
            // Both ids must be known and differ, for example last loaded 5 and current 7 returns
            // true; if either is null, the base rule decides.
            if (LastLoadedContainerAssetId != null && Container?.AssetId != null && LastLoadedContainerAssetId != Container.AssetId)
            {
                return true;
            }

            return base.ShouldDismissAssetScanOrKeyboardScreen(assetsEntryOptions, assetEntryResults, existingAssetEntries, existingNonSerializedCount);
        }

        public override async Task OnChildActionResult(IAdapter adapter, ChildActionResult lastActionResult)
        {
            await base.OnChildActionResult(adapter, lastActionResult);

            // Base handling runs first, then this table picks a handler by result code and passes
            // it this action, the adapter and the result.
            var handler = new ChildActionResultHandler(new Dictionary<int, Func<PersistedAction, IAdapter, ChildActionResult, Task>>
            {
                { 102, SendToMaintenanceAction.HandleResultForSortContainer },
                { 0, AddNewAction.AddAssets }
            });

            await handler.HandleResult(this, adapter, lastActionResult);
        }
    }
}
