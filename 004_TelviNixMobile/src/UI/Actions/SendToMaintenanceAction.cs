/*
 * Sends scanned assets to maintenance and passes the outcome back to a parent action. Entry needs
 * an online barcode lookup and a maintenance container specification built from device config.
 * Saving uses a new SendToMaintenanceService for the session's default location. When run as a
 * child action with assets, the saved assets become the result data. The static handlers consume
 * that result in the parent: one removes matching assets and reports a count, the other swaps
 * matching assets in a sort-container parent.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions
{
    public class SendToMaintenanceAction : EnterAssetsAction
    {
        private readonly DeviceConfig deviceConfig;

        public override EnterAssetsOptions EnterAssetsOptions =>
            new EnterAssetsOptions
            {
                PhotoCaptureEnabled = this.PhotoCaptureEnabledConfig,
                EnterItemsPrompt = LocalizableStrings.SendToMaintenanceEnterItemsPrompt,
                ScanOptions = new AssetsEntryOptions
                {
                    RequireAssetToBeFound = true,
                    LookupType = LookupTypes.OnlineLookupRequired,
                    PreferredKeyInMode = KeyInMode.BarcodeOnly,
                    CanValidateContainers = this.deviceConfig.AllowMaintenanceOnEmptyContainers,
                    FetchContainerChildren = this.deviceConfig.AllowMaintenanceOnEmptyContainers
                }
            };

        public SendToMaintenanceAction(MobileAction action,
                                       ActionConfig config,
                                       ActionState state,
                                       IGeolocationService geolocationService)
                : base(action,
                       config,
                       state,
                       geolocationService)
        {
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            // Photo capture depends on GenericConfig, so it must be set here before
            // EnterAssetsOptions or CanNavigateTo read it.
            this.GenericConfig = action.GenericConfig;
        }

        protected override IEnumerable<Core.Specifications.ISpecification<Core.Specifications.EnteredAssetSpecifications.EnteredAssetData>> EnteredAssetSpecifications
        {
            get
            {
                yield return this.ContainerSpecification;
            }
        }

        private Core.Specifications.ISpecification<Core.Specifications.EnteredAssetSpecifications.EnteredAssetData> ContainerSpecification =>
            Core.Specifications.EnteredAssetSpecifications.MaintenanceContainerSpecificationFactory.For(this.deviceConfig);

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            var service = new SendToMaintenanceService();
            var relatedToLocationId = IoC.Resolve<IPreferencesManager>().AuthenticationSession.DefaultLocationTId;
            await service.CreateSendToMaintenanceRecord(this, relatedToLocationId);

            if (this.IsChildAction && this.Assets.Any())
            {
                this.ActionResultData = this.Assets.ToList();
            }
        }

        public GenericConfig GenericConfig { get; }

        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (step.View == Infrastructure.Interfaces.MobileViews.EnterAssets)
            {
                // The asset-entry step is closed when ParentActionId equals the
                // SortContainerForMaintenance subtype value, and open for any other value.
                return this.ParentActionId != (int)ActionSubType.SortContainerForMaintenance;
            }

            if (step.View == Infrastructure.Interfaces.MobileViews.PhotoGallery)
            {
                return this.PhotoCaptureEnabledConfig;
            }

            return base.CanNavigateTo(step);
        }

        /// <summary>
        /// Photo capture is on only when the device allows it and the generic config does not turn
        /// it off; an unset generic value counts as on.
        /// </summary>
        private bool PhotoCaptureEnabledConfig =>
            this.GenericConfig.PhotoCaptureEnabled.GetValueOrDefault(true) && this.deviceConfig.PhotoCaptureEnabled;

        public static Task HandleResult(
            PersistedAction parentAction,
            Adapters.IAdapter adapter,
            ChildActionResult lastActionResult)
        {
            // A missing or empty result list leaves the parent untouched, with no sound or toast.
            if (lastActionResult.GetRawObject<List<AssetEntry>>() is not { } sentToMaintenanceResults
                || sentToMaintenanceResults.None())
            {
                return Task.CompletedTask;
            }

            var count = 0;
            // A result counts once when Matches finds a parent asset for its id, display tag and
            // serial number, and that match removes every matching parent entry. The filter runs
            // lazily, so a result whose match an earlier result already removed is not counted;
            // for example, three results where two match distinct parent assets give a count of 2.
            foreach (var asset in sentToMaintenanceResults.Where(asset => parentAction.Assets.Any(ae => ae.Matches(asset.AssetId, asset.TagForDisplay, asset.SerialNumber))))
            {
                parentAction.RemoveAssetsMatching(ae => ae.Matches(asset.AssetId, asset.TagForDisplay, asset.SerialNumber));
                count++;
            }

            // The sound and toast play only when at least one asset was removed.
            if (count == 0)
            {
                return Task.CompletedTask;
            }

            adapter.PlaySound(Sound.OperationCompleted);
            adapter.ShowToast(count.ToSentToMaintenanceNotification());

            return Task.CompletedTask;
        }

        public static Task HandleResultForSortContainer(
            PersistedAction parentAction,
            Adapters.IAdapter adapter,
            ChildActionResult lastActionResult)
        {
            if (lastActionResult.GetRawObject<List<AssetEntry>>() is not { } results
                || results.None())
            {
                return Task.CompletedTask;
            }

            // In a sort-container parent, each result replaces its matching entries, so the parent
            // ends up holding the returned asset entry; any other parent only gets a toast.
            if (parentAction is SortContainerForMaintenanceAction)
            {
                foreach (var sentToMaintenanceAsset in results)
                {
                    parentAction.RemoveAssetsMatching(ae => ae.Matches(sentToMaintenanceAsset.AssetId, sentToMaintenanceAsset.TagForDisplay, sentToMaintenanceAsset.SerialNumber));
                    parentAction.AddAsset(sentToMaintenanceAsset);
                }
            }
            else
            {
                adapter.ShowToast(LocalizableStrings.RemovedAssetSentToMaintenance);
            }

            // The completion sound plays for any non-empty result, whatever the parent type.
            adapter.PlaySound(Sound.OperationCompleted);

            return Task.CompletedTask;
        }
    }
}
