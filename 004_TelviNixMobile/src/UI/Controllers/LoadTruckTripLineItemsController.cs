/*
 * Shows the line items of one truck trip and passes them to the next step. On start the grid is
 * made read-only and continuing is blocked. A load then fetches the sorted trip details for the
 * session's default location, shows any alerts, and binds both a summary grid and a flat details
 * list, which a toggle switches between. The loaded details are shared state: a reconnect retries
 * the load only while nothing is loaded. Before moving on, the action is refilled with assets,
 * uncounted items, hard goods and containers from those details.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using System.Linq;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers
{
    public class LoadTruckTripLineItemsController : BaseActionController<ILoadTruckTripLineItemsAdapter, LoadTruckAction, LoadTruckTripLineItemsController>
    {
        private readonly LocationsService locationsService;
        private readonly IPreferencesManager preferencesManager;
        private readonly OrderTripService orderTripService;
        private readonly AssetAlertDisplayService alertDisplayService;

        /// <summary>
        /// Stays null until a load passes both the validity and the closed-trip checks. The network
        /// handlers test this null to decide whether a load is still needed.
        /// </summary>
        private TelviNix.RestApi.Interface.Models.SortedTripDetails sortedTripDetails;
        /// <summary>
        /// Reset to false after every successful load, because a load always ends on the summary
        /// view.
        /// </summary>
        private bool isInDetailsMode;
        /// <summary>
        /// Set and cleared by the start and end callbacks given to ShowProgressIndicatorFor. A
        /// second load requested while one runs returns at once instead of sending another request.
        /// </summary>
        private bool loadInProgress;

        /// <summary>
        /// Only the adapter is passed in; the four services are resolved from the IoC container.
        /// </summary>
        public LoadTruckTripLineItemsController(ILoadTruckTripLineItemsAdapter adapter)
            : base(adapter)
        {
            locationsService = IoC.Resolve<LocationsService>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            orderTripService = IoC.Resolve<OrderTripService>();
            alertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
        }

        /// <summary>
        /// The base initialization runs first, before the adapter is set up from the action.
        /// CanContinue stays false until LoadTripItems succeeds, so a failed or skipped load leaves
        /// the step blocked.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.LoadItemsGridComponent.EditEnabled = false;
            Adapter.LoadItemsGridComponent.SwipeEnabled = false;
            Adapter.TripNumber = Action.TripNumber;
            Adapter.CanContinue = false;
            Adapter.SwitchSummaryDetailsClicked = OnSwitchSummaryDetailsClicked;

            // Without a truck on the action, TruckName is left untouched.
            if (Action.Truck != null)
            {
                Adapter.TruckName = Action.Truck.Name;
            }

            await LoadTripItems();
        }

        /// <summary>
        /// Flips the mode flag and asks the adapter for the matching view; the flag and the shown
        /// view stay in step only because every view change goes through here or through a load.
        /// </summary>
        private void OnSwitchSummaryDetailsClicked()
        {
            isInDetailsMode = !isInDetailsMode;

            if (isInDetailsMode)
            {
                Adapter.ShowDetails();
            }
            else
            {
                Adapter.ShowSummary();
            }
        }

        /// <summary>
        /// When offline, only a toast is shown and sortedTripDetails stays unset, so
        /// OnNetworkConnected will retry the load later.
        /// </summary>
        private async Task LoadTripItems()
        {
            if (IsOffline())
            {
                Adapter.ShowToast(LocalizableStrings.NetworkOffline);
                return;
            }

            if (loadInProgress)
            {
                return;
            }

            await Adapter.ShowProgressIndicatorFor(
                async () =>
                {
                    // Assumes the session has a default location; Value on an empty nullable
                    // throws InvalidOperationException.
                    var locationTId = preferencesManager.AuthenticationSession.DefaultLocationTId!.Value;

                    var response = await locationsService.GetSortedTripDetails(locationTId, Action.TripNumber);

                    // An invalid response only shows its message; earlier details, the bound views
                    // and CanContinue are left as they were.
                    if (response.IsInvalid)
                    {
                        Adapter.ShowToast(response.ErrorMsg);
                        return;
                    }

                    // A closed trip is rejected before it is stored, so it can never be continued
                    // with.
                    if (response.Data.IsClosed)
                    {
                        Adapter.ShowToast(LocalizableStrings.TruckLoadTripClosedError);
                        return;
                    }

                    this.sortedTripDetails = response.Data;

                    //// Show alerts before regular processing
                    if (sortedTripDetails.Alerts.HasItems())
                    {
                        // Alerts are awaited before any binding, so the grids fill only after
                        // ProcessAlerts has finished.
                        var assetAlerts = sortedTripDetails.Alerts
                            .Select(al => new AssetAlert(al.AssetTId, al.Tag, al.SerialNumber, al.AlertText))
                            .ToList();
                        await alertDisplayService.ProcessAlerts(Adapter, assetAlerts, null, false);
                    }

                    // Both views are bound from the same details, then the summary is shown and
                    // the flag is reset to match it.
                    BindSummaryData();
                    BindDetailsData();
                    Adapter.ShowSummary();
                    isInDetailsMode = false;

                    // This is the only place that enables continuing.
                    Adapter.CanContinue = true;
                },
                () => loadInProgress = true,
                () => loadInProgress = false);
        }

        /// <summary>
        /// A missing trip or a null result from GetTripLineItems yields an empty list with both
        /// totals 0. With two items of actual 3 and 4 and ordered 5 and 5, ActualTotal is 7 and
        /// OrderedTotal is 10.
        /// </summary>
        private void BindSummaryData()
        {
            // Use shared logic from OrderTripService to avoid code duplication
            var items = sortedTripDetails != null ? (orderTripService.GetTripLineItems(sortedTripDetails) ?? new List<LoadLineItem>()) : new List<LoadLineItem>();
            
            Adapter.LoadItemsGridComponent.LineItems = items;
            Adapter.LoadItemsGridComponent.ActualTotal = items.Sum(li => li.ActualQuantity);
            Adapter.LoadItemsGridComponent.OrderedTotal = items.Sum(li => li.OrderedQuantity);
        }

        /// <summary>
        /// Concatenates assets, uncounted items and hard goods in that order, skipping any null
        /// list. Container contents are not added here, and missing details give an empty list.
        /// </summary>
        private void BindDetailsData()
        {
            var truckItems = new List<LoadTruckItem>();

            if (sortedTripDetails != null)
            {
                if (sortedTripDetails.Assets != null)
                {
                    truckItems.AddRange(sortedTripDetails.Assets.Select(LoadTruckItem.MapFrom));
                }

                if (sortedTripDetails.NotScannedAssets != null)
                {
                    truckItems.AddRange(sortedTripDetails.NotScannedAssets.Select(LoadTruckItem.MapFrom));
                }

                if (sortedTripDetails.HardGoods != null)
                {
                    truckItems.AddRange(sortedTripDetails.HardGoods.Select(LoadTruckItem.MapFrom));
                }
            }

            Adapter.AllItems = truckItems;
        }

        /// <summary>
        /// Reloads only when nothing was loaded yet; trip details that are already loaded are not
        /// refreshed on reconnect.
        /// </summary>
        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();

            if (sortedTripDetails == null)
            {
                await LoadTripItems();
            }
        }

        /// <summary>
        /// Warns only while no details are loaded, since loaded data stays usable offline.
        /// </summary>
        protected override Task OnNetworkDisconnected()
        {
            if (sortedTripDetails == null)
            {
                Adapter.WarningMessage = LocalizableStrings.NetworkOffline;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The base step runs before the action is rebuilt from the loaded trip.
        /// </summary>
        protected override void BeforeNext()
        {
            base.BeforeNext();
            UpdateActionWithTripData();
        }

        private void UpdateActionWithTripData()
        {
            // Clear existing data to avoid duplicates
            Action.ClearAssets();
            Action.ClearNotScannedAssets();
            Action.ClearHardGoods();
            Action.ClearContainers();

            // These methods read sortedTripDetails without a null check. They rely on continuing
            // being possible only after a successful load, when CanContinue is set true. A missing
            // list is skipped.
            if (sortedTripDetails.Assets != null)
            {
                AddUniqueAssetsToAction();
            }

            if (sortedTripDetails.NotScannedAssets != null)
            {
                AddNotScannedAssetsToAction();
            }

            if (sortedTripDetails.HardGoods != null)
            {
                AddHardGoodsToAction();
            }

            if (sortedTripDetails.Containers != null)
            {
                AddContainersToAction();
            }
        }

        /// <summary>
        /// Adds one entry per trip asset, stamped with the current UTC time and carrying its
        /// picked-as-empty flag.
        /// </summary>
        private void AddUniqueAssetsToAction()
        {
            foreach (var asset in sortedTripDetails.Assets)
            {
                Action.AddAsset(new AssetEntry
                {
                    AssetId = asset.TId,
                    IsShip = false,
                    EnteredAt = DateTime.UtcNow,
                    PickedAsEmpty = asset.PickedAsEmpty
                });
            }
        }

        private void AddNotScannedAssetsToAction()
        {
            foreach (var nsAsset in sortedTripDetails.NotScannedAssets)
            {
                // Adds up the quantity of this product code across all containers' uncounted
                // items, or 0 when there are no containers. Each container's list is enumerated,
                // so none may be null. Matching uses the product code only: two trip rows of one
                // code with 4 and 2, against 3 in containers, each subtract the full 3 and leave 1
                // and nothing.
                var pickedNotScanned = sortedTripDetails.Containers?
                    .SelectMany(cnt => cnt.NotScannedAssets)
                    .Where(ns => ns.ProductCodeTId == nsAsset.ProductCodeTId)
                    .Sum(ns => ns.Quantity) ?? 0;

                // Only product codes with a positive remainder after container contents are
                // subtracted get a loose entry. The entry then carries the remainder. With 5 on
                // the trip and 3 inside containers, one entry of 2 is added, and with 3 and 3 none
                // is added.
                if (nsAsset.Quantity - pickedNotScanned > 0)
                {
                    Action.AddNotScannedAsset(new NotScannedAssetEntry
                    {
                        IsShip = false,
                        ProductCode = new ProductCode { Id = nsAsset.ProductCodeTId },
                        Quantity = nsAsset.Quantity - pickedNotScanned,
                        EnteredAt = DateTime.UtcNow,
                        LotNumber = nsAsset.LotNumber
                    });
                }
            }
        }

        private void AddHardGoodsToAction()
        {
            foreach (var hardGood in sortedTripDetails.HardGoods)
            {
                // Adds up this product code's hard-good quantity across all containers, or 0
                // without containers, again matched by product code alone.
                var pickedQuantity = sortedTripDetails.Containers?
                    .SelectMany(cnt => cnt.HardGoods)
                    .Where(hg => hg.ProductCodeTId == hardGood.ProductCodeTId)
                    .Sum(hg => hg.Quantity) ?? 0;

                // The same rule as for uncounted items applies here: the loose hard-good entry is
                // kept only when the trip quantity exceeds what containers hold, and it records
                // the remainder.
                if (hardGood.Quantity - pickedQuantity > 0)
                {
                    // The entry keeps the trip row's lot number and the remainder left after
                    // container contents.
                    var hg = new HardGoodEntry
                    {
                        HardGoodProductCode = new HardGoodProductCode { Id = hardGood.ProductCodeTId },
                        LotNumber = hardGood.LotNumber,
                        Quantity = hardGood.Quantity - pickedQuantity
                    };

                    Action.AddHardGood(hg);
                }
            }
        }

        /// <summary>
        /// Each trip container becomes one container entry whose nested lists are copied in full;
        /// container quantities are not reduced. TId must have a value, and each container's
        /// Assets, NotScannedAssets and HardGoods must be non-null.
        /// </summary>
        private void AddContainersToAction()
        {
            foreach (var trip in sortedTripDetails.Containers)
            {
                var container = new ContainerEntry
                {
                    AssetId = trip.AssetId
                };

                container.Container = new Container
                {
                    Id = trip.TId!.Value,
                    AssetId = trip.AssetId
                };

                // Container assets are plain ids; each becomes a non-ship entry stamped with the
                // current UTC time.
                container.AssetsInContainer = trip.Assets
                    .Select(aid => new AssetEntry { AssetId = aid, IsShip = false, EnteredAt = DateTime.UtcNow })
                    .ToList();

                container.NotScannedAssetsInContainer = trip.NotScannedAssets
                    .Select(ns => new NotScannedAssetEntry
                    {
                        ProductCode = new ProductCode { Id = ns.ProductCodeTId },
                        Quantity = ns.Quantity,
                        IsShip = false,
                        EnteredAt = DateTime.UtcNow
                    })
                    .ToList();

                // Container hard goods keep only product code and quantity.
                container.HardGoodsInContainer = trip.HardGoods
                    .Select(ns => new HardGoodEntry
                    {
                        HardGoodProductCode = new HardGoodProductCode { Id = ns.ProductCodeTId },
                        Quantity = ns.Quantity
                    })
                    .ToList();

                Action.AddContainer(container);
            }
        }
    }
}
