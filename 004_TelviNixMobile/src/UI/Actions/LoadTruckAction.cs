/*
 * Builds the load-truck action on top of the shared load and unload base. The constructor resolves
 * the trucks service, the current device configuration and the truck repository, and seeds
 * lot-number quantity data. EnterAssetsOptions is rebuilt from the device configuration on every
 * read. SetTripAndTruck stores a trip and its truck in action data. SaveAsync then writes the trip
 * number form field and hands the whole action to the trucks service.
 */
namespace TelviNix.Mobile.UI.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using TelviNix.Mobile.Core.Services;
    using TelviNix.Mobile.Data.Repositories.Reference;
    using TelviNix.Mobile.Infrastructure;
    using TelviNix.Mobile.Infrastructure.Interfaces;
    using TelviNix.Mobile.Models;
    using TelviNix.Mobile.UI.Controllers.Options;
    using TelviNix.Mobile.UI.Controllers.Search;

    public class LoadTruckAction : LoadUnloadTruckAction
    {
        #region Fields

        private readonly TrucksService service;
        private readonly DeviceConfig deviceConfig;
        private readonly TruckRepository truckRepository;

        #endregion

        #region Constructors

        public LoadTruckAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            service = IoC.Resolve<TrucksService>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            truckRepository = IoC.Resolve<TruckRepository>();

            // Seeds an empty list for lot number quantities when that key has no value yet.
            InitializeIfNotSet(ActionDataType.LotNumberQuantities, new List<ActionLotQuantities>());
        }

        #endregion

        #region Properties

        public override EnterAssetsOptions EnterAssetsOptions
        {
            get
            {
                // Search types form a flag set built up with |=. When both conditions below hold,
                // the result is ActiveProductCodes | HardGoods; when neither holds, it stays None.
                var productSearchType = ProductSearchTypes.None;

                // Active product codes become searchable only when the flag is on and the
                // per-entry maximum is positive. A maximum of zero turns them off even with the
                // flag set.
                if (deviceConfig.EnableNSAssetsOnSort && deviceConfig.MaxNSUserCanEnterAtATime > 0)
                {
                    productSearchType |= ProductSearchTypes.ActiveProductCodes;
                }

                if (deviceConfig.IsHardGoodsEnabled && deviceConfig.EnableHardGoodsTrackingForTruckActions)
                {
                    productSearchType |= ProductSearchTypes.HardGoods;
                }

                // A new options object is built on each get, so the online tweak below never leaks
                // into other reads.
                var options = new EnterAssetsOptions
                {
                    Rows = new[]
                    {
                        new ViewModels.IconValueRow
                        {
                            Icon = ViewModels.ValueRowIcon.Truck,
                            Value = action => action.GetActionData<Truck>(ActionDataType.Truck)?.Name,
                        },
                    },
                    ScanOptions = new AssetsEntryOptions
                        {
                            ProductSearchType = productSearchType,
                            FetchContainerChildren = true,
                        },
                };

                if (IsOnline)
                {
                    // NOTE: because a truck can be multiple locations and we won't know what
                    // the customer has specified until going back to the server, let's not allow the
                    // user to operate on the same assets on the truck.
                    options.ScanOptions.DisallowFullyTrackedProducts = true;
                }

                return options;
            }
        }

        #endregion

        #region Methods

        public void SetTripAndTruck(Trip trip)
        {
            // The trip must not be null, since its truck id and name are read below.
            Trip = trip;

            // The truck is looked up by the trip's truck id. When the repository has no such
            // truck, a minimal truck built from the trip's id and name is used, so this method
            // always leaves Truck non-null.
            var truck = truckRepository.GetTruck(trip.TruckId)
                ??
                new Truck
                {
                    TId = trip.TruckId,
                    Name = trip.TruckName,
                };

            Truck = truck;
        }

        /// <summary>
        /// Only the Online load type counts as online. Every other TruckLoadType value leaves fully
        /// tracked products allowed.
        /// </summary>
        private bool IsOnline=>deviceConfig.TruckLoadType == TruckLoadTypes.Online;

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            // The trip number is written into the form fields before the service call, so it is
            // part of the action that LoadTruck receives.
            SetTripNumberFormField();
            await service.LoadTruck(this);
        }

        #endregion
    }
}
