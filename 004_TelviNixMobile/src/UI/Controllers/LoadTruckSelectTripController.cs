/*
 * Runs the trip-selection step of the load-truck flow. Trips come from an online lookup for the
 * default location, and the chosen search result is stored on the action as trip and truck. Moving
 * on asks the user to confirm when that trip is already marked loaded.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class LoadTruckSelectTripController : BaseSelectTripController<LoadTruckAction, LoadTruckSelectTripController>
    {
        public LoadTruckSelectTripController(ISelectTripAdapter adapter) :base(adapter)
        {
        }

        protected override void SaveActionData(SearchItem item)
        {
            // If RawObject is null, trip is null, and that null is passed on to SetTripAndTruck.
            Trip? trip = item.RawObject?.CastAs<Trip>();

            Action.SetTripAndTruck(trip);
        }

        protected override Task<bool> ValidateNextAsync()
        {
            // IsTripLoaded is nullable, and only an explicit true shows the Yes/No prompt. The
            // prompt's result is then returned in place of the base validation. A null or false
            // value falls through to the base check.
            if (Action.Trip.IsTripLoaded != null && Action.Trip.IsTripLoaded.Value == true)
                return Adapter.ConfirmAsync(LocalizableStrings.TripNumberAlreadyLoadedConfirmTitle, string.Format(LocalizableStrings.TripNumberAlreadyLoadedConfirmMessage, Action.TripNumber), LocalizableStrings.Yes, LocalizableStrings.No);

            return base.ValidateNextAsync();
        }

        public override SearchOptions SearchOptions
        {
            // The getter builds a new options object on each read, so callers never share or
            // change one instance.
            get => new()
            {
                SearchType = SearchType.OnlineLookup,
                OnlineLookupType = OnlineLookupType.GetTripsForDefaultLocationWithLoadTruckInfo,
                OverrideScanItemType = ScanItemType.Trip,
                Label = LocalizableStrings.LabelTrip,
                SearchPlaceholder = LocalizableStrings.PlaceholderSearchTrip,
                NoDataMessage = LocalizableStrings.SearchTripsNoDataMessage
            };
        }
    }
}
