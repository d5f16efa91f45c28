/*
 * Reserves assets against a delivery order. Order details, trip number, chosen location and the
 * order's product code ids are held in the action's data under typed keys. Asset entry shows the
 * delivery number, requires each asset to be found and runs the reserve entry processor. When the
 * device disallows extra reservations, entry is capped at the order's delivery count. Saving
 * creates the reserve record for the session's default location and then clears the modified trip
 * orders.
 */
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions
{
    public class ReserveAssetsAction : EnterAssetsAction
    {
        private static class DataKey
        {
            /// <summary>
            /// Each typed index pairs a key string with the value type that is read and written
            /// through it.
            /// </summary>
            public static readonly ActionDataType.ActionDataIndex<Location> Location = new ActionDataType.ActionDataIndex<Location>("ReserveAssetsAction_Location");
            public static readonly ActionDataType.ActionDataIndex<int?> OrderId = new ActionDataType.ActionDataIndex<int?>("ReserveAssetsAction_OrderId");
            public static readonly ActionDataType.ActionDataIndex<string> TripNumber = new ActionDataType.ActionDataIndex<string>("ReserveAssetsAction_TripNumber");
            public static readonly ActionDataType.ActionDataIndex<string> OrderNumber = new ActionDataType.ActionDataIndex<string>("ReserveAssetsAction_OrderNumber");
            public static readonly ActionDataType.ActionDataIndex<int?> OrderDeliveryCount = new ActionDataType.ActionDataIndex<int?>("ReserveAssetsAction_OrderDeliveryCount");
            public static readonly ActionDataType.ActionDataIndex<List<ModifiedTripOrder>> ModifiedTripOrders = new ActionDataType.ActionDataIndex<List<ModifiedTripOrder>>("ReserveAssetAction_ModifiedTripOrders");
            public static readonly ActionDataType.ActionDataIndex<List<int>> OrderProductCodeIds = new ActionDataType.ActionDataIndex<List<int>>("ReserveAssetAction_OrderProductCodeIds");
        }

        private readonly AssetsService service;
        private readonly IPreferencesManager preferencesManager;
        private readonly DeviceConfig deviceConfig;

        public ReserveAssetsAction(MobileAction action,
                                   ActionConfig config,
                                   ActionState state,
                                   IGeolocationService geolocationService)
            : base(action,
                   config,
                   state,
                   geolocationService)
        {
            this.service = IoC.Resolve<AssetsService>();
            this.preferencesManager = IoC.Resolve<IPreferencesManager>();
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            // Gives OrderProductCodeIds an empty list as its starting value, so code that adds ids
            // to a new action needs no null check.
            this.InitializeIfNotSet(DataKey.OrderProductCodeIds, new List<int>());
        }

        public string TripNumber
        {
            get => this.GetActionData<string>(ReserveAssetsAction.DataKey.TripNumber);
            set => this.SetActionData(ReserveAssetsAction.DataKey.TripNumber, value);
        }

        public Location SelectedLocation
        {
            get => this.GetActionData<Location>(ReserveAssetsAction.DataKey.Location);
            set => this.SetActionData(ReserveAssetsAction.DataKey.Location, value);
        }

        public int? OrderId
        {
            get => this.GetActionData<int?>(ReserveAssetsAction.DataKey.OrderId);
            set => this.SetActionData(ReserveAssetsAction.DataKey.OrderId, value);
        }

        public string OrderNumber
        {
            get => this.GetActionData<string>(ReserveAssetsAction.DataKey.OrderNumber);
            set => this.SetActionData(ReserveAssetsAction.DataKey.OrderNumber, value);
        }

        public int? OrderDeliveryCount
        {
            get => this.GetActionData<int?>(ReserveAssetsAction.DataKey.OrderDeliveryCount);
            set => this.SetActionData(ReserveAssetsAction.DataKey.OrderDeliveryCount, value);
        }

        public List<int> OrderProductCodeIds
        {
            get => this.GetActionData<List<int>>(ReserveAssetsAction.DataKey.OrderProductCodeIds);
            set => this.SetActionData(ReserveAssetsAction.DataKey.OrderProductCodeIds, value);
        }

        /// <summary>
        /// Built anew on each read, so the delivery row and the quantity cap follow the action's
        /// current data.
        /// </summary>
        public override EnterAssetsOptions EnterAssetsOptions =>
            new EnterAssetsOptions
            {
                Rows = new[]
                {
                    new LabelValueRow
                    {
                        // Label and value are delegates, so OrderNumber is read when the delegate
                        // is invoked, not when these options are built.
                        Label = action => LocalizableStrings.LabelDeliveryNumber,
                        Value = action => this.OrderNumber
                    }
                },
                ScanOptions = new AssetsEntryOptions
                {
                    RequireAssetToBeFound = true,
                    LookupType = LookupTypes.ReserveAssets,
                    AssetEntryProcessor = IoC.Resolve<ReserveAssetsAssetEntryProcessor>(),
                    MaxEntryQuantity = this.deviceConfig.DisallowReservingExtraAssets ? this.OrderDeliveryCount : null
                }
            };

        public List<ModifiedTripOrder> ModifiedTripOrders
        {
            get => this.GetActionData<List<ModifiedTripOrder>>(ReserveAssetsAction.DataKey.ModifiedTripOrders);
            set => this.SetActionData(ReserveAssetsAction.DataKey.ModifiedTripOrders, value);
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            var relatedToLocationId = this.preferencesManager.AuthenticationSession.DefaultLocationTId;
            var locationService = IoC.Resolve<LocationRepository>();
            var relatedToLocation = locationService.GetLocation(relatedToLocationId);
            // The trip orders are cleared only after this await completes; if creating the record
            // throws, they stay stored.
            await this.service.CreateReserveRecord(this, relatedToLocation);

            //in case undo wasn't called
            this.ModifiedTripOrders = null;
        }
    }
}
