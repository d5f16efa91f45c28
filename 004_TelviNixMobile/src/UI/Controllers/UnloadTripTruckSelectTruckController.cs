/*
 * Runs a screen where the user picks a truck, by search row, scan view or hardware scan, then
 * picks a trip from an online lookup. Both choices are stored on the UnloadTruckAction. Choosing a
 * truck enables and reloads the trip list. Network changes toggle the truck row and reload a trip
 * list that never loaded. Each change recomputes Adapter.CanContinue through Validate, and
 * ValidateNextAsync also refuses to move on without a trip number or while offline.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class UnloadTripTruckSelectTruckController : BaseActionController<IUnloadTripTruckSelectTruckAdapter, UnloadTruckAction, UnloadTripTruckSelectTruckController>
    {
        private SearchableRowComponentController<Truck> truckRow;
        private SearchableListComponentController tripSearch;
        private readonly INavigationProvider navigationProvider;
        private readonly ValidTruckStringSpecification truckSpecification;
        /// <summary>
        /// True only for the online-with-reconciliation subtype; in that case Validate also
        /// requires the device to be online before continuing.
        /// </summary>
        private bool IsUsingReconciliation => Action.SubType == ActionSubType.UnloadTruckOnlineWithReconciliation;
        public UnloadTripTruckSelectTruckController(IUnloadTripTruckSelectTruckAdapter adapter)
            : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            truckSpecification = IoC.Resolve<ValidTruckStringSpecification>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            await base.InitializeAsync();
            Adapter.Scan = Scan;

            var truckRowConfig = new SearchableRowConfig<Truck>
            {
                SelectedActionAsync = OnTruckSelected
            };

            truckRow = new SearchableRowComponentController<Truck>(Adapter.TruckSearch, Adapter, SearchOptions.Trucks(), truckRowConfig);
            truckRow.Initialize();
            // Shows any truck already stored on the action; the row starts disabled while offline
            // and is re-enabled by OnNetworkConnected.
            truckRow.DisplayText = Action.Truck?.Name;
            truckRow.Disabled = IsOffline();

            tripSearch = new SearchableListComponentController(Adapter.TripSearch, Adapter, new SearchOptions
            {
                SearchType = SearchType.OnlineLookup,
                OnlineLookupType = OnlineLookupType.GetTripsForUnloadTripTruck,
                SearchPlaceholder = LocalizableStrings.PlaceholderSearchTrip,
                NoDataMessage = LocalizableStrings.SearchTripsNoDataMessage
            });

            // The trip list stays disabled until the action has a truck; passing Action.TripNumber
            // reselects a trip chosen earlier.
            DisableTrip(Action.Truck);
            await tripSearch.Initialize(TripSelected, selectedItemMId: Action.TripNumber);

            // Runs last because Validate reads tripSearch.HasLoadedData, so tripSearch must
            // already exist.
            Validate();
        }

        /// <summary>
        /// The trip search is enabled exactly when a truck is given; null disables it.
        /// </summary>
        private void DisableTrip(Truck truck)
        {
            var disabled = truck == null;

            tripSearch.Disabled = disabled;
        }
        protected override async Task<bool> ValidateNextAsync()
        {
            // Checked before connectivity, so a missing trip is reported first even when offline.
            if (Action.Trip is null || Action.Trip.TripNumber.DoesNotHaveValue())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.TripNumberNotFound);

                return false;
            }

            if (IsOffline())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline);
                return false;
            }

            return await base.ValidateNextAsync();
        }
        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();

            // Revalidates so the reconciliation rule sees the restored connection.
            Validate();

            if (truckRow != null)
            {
                truckRow.Disabled = false;
            }

            // Reloads only a list that has not loaded data, for example one first requested while
            // offline, keeping the stored trip number selected.
            if (tripSearch != null && !tripSearch.HasLoadedData)
            {
                await tripSearch.Reinitialize(selectedItemMId: Action.TripNumber);
            }
        }
        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();

            if (truckRow != null)
            {
                truckRow.Disabled = true;
            }

            Validate();
        }

        private async Task OnTruckSelected(Truck truck, bool isKeyedIn)
        {
            // Stores and persists the truck before enabling the trip list, then reloads the trips
            // with no preselected trip.
            Action.Truck = truck;
            Validate();
            SaveCrashRecovery();

            DisableTrip(truck);
            await tripSearch.Reinitialize();
        }

        private void TripSelected(SearchItem item)
        {
            TripForUnloadTruck tripForUnload = item?.RawObject?.CastAs<TripForUnloadTruck>();

            // Only the trip number is copied into a new Trip; a null item or raw object clears
            // Action.Trip.
            Action.Trip = tripForUnload is null ? null : new Trip { TripNumber = tripForUnload.TripNumber };

            Validate();
            SaveCrashRecovery();
        }

        private async Task Scan()
        {
            var options = new ScanItemsOptions()
            {
                Title = LocalizableStrings.ViewTitleScanTruck,
                ItemType = ScanItemType.TruckLocationStr
            };

            var scannedItems = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);

            // Only the first scanned item is used, and only when it has a tag value and resolves
            // to a Truck; otherwise the scan is dropped without a message.
            if (scannedItems.HasItems() && scannedItems[0].TagValueOrDefault().HasValue())
            {
                if (scannedItems[0].Item is Truck truck)
                {
                    await HandleScan(truck);
                }
            }
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            var scannedItem = ScannedItem.FromHardwareScan(value);

            // A scan that meets the truck specification and yields a Truck gives positive feedback
            // and is applied; anything else gives negative feedback and a toast with the
            // specification's error text.
            if (truckSpecification.IsSatisfiedBy(scannedItem) && scannedItem.Item is Truck truck)
            {
                NotifyUser(true);
                await HandleScan(truck);
                return;
            }

            NotifyUser(false);
            Adapter.ShowToast(truckSpecification.LocalizedErrorMessageFor(scannedItem));
        }

        private async Task HandleScan(Truck truck)
        {
            // The row text is set here because scans bypass the search row, which would otherwise
            // keep showing the old truck.
            truckRow.DisplayText = truck.Name;
            await OnTruckSelected(truck, false);
        }

        private void Validate()
        {
            var truck = Action.Truck;

            // Example: trips loaded, valid truck, trip number set, reconciliation subtype but
            // offline gives false; the same state online gives true.
            Adapter.CanContinue = tripSearch.HasLoadedData && truck != null && truck.IsValid() && Action.TripNumber.HasValue()
                && (!IsUsingReconciliation || IsOnline());
        }
    }
}
