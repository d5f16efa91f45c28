/*
 * Drives search lists whose entries come from a server call rather than from local data. The
 * constructor picks one of four static lookup functions by lookup type and hands it to an
 * OnlineLookupDataSource. Reinitialize runs the data source's initialization with the adapter and
 * stores the result as the default selection. Items are already SearchItem values, so conversion
 * passes them through unchanged, and a scan is resolved by asking the data source for the item
 * whose MId matches the tag value.
 */
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Search;

public class OnlineLookupSearchController : SearchController<SearchItem>
{
    /// <summary>
    /// Each entry takes the adapter and a callback to run once data has arrived, and yields the
    /// list plus an optional preselected item. A new lookup type needs an entry here, because the
    /// constructor indexes the dictionary directly and a missing key throws KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<OnlineLookupType, Func<IAdapter, Action, Task<(IEnumerable<SearchItem> Results, SearchItem Default)>>> lookupMethods = new()
    {
        { OnlineLookupType.GetTripsForReserveAction, OnlineLookupMethods.GetTripsForReserveAction },
        { OnlineLookupType.GetTripsForUnloadTripTruck, OnlineLookupMethods.GetTripsForUnloadTripTruck },
        { OnlineLookupType.GetTripsForDefaultLocation, OnlineLookupMethods.GetTripsForDefaultLocation },
        { OnlineLookupType.GetTripsForDefaultLocationWithLoadTruckInfo, OnlineLookupMethods.GetTripsForDefaultLocationWithLoadTruckInfo },
    };

    public OnlineLookupSearchController(OnlineLookupType onlineLookupType, ScanItemType scanItemType)
    {
        var lookupMethod = lookupMethods[onlineLookupType];
        DataSource = new OnlineLookupDataSource(lookupMethod);
        ScanItemType = scanItemType;
    }

    /// <summary>
    /// Reads the loaded flag from the online data source that the constructor installed.
    /// </summary>
    public override bool HasLoadedData => DataSource.CastAs<OnlineLookupDataSource>().HasLoadedData;

    public override async Task Reinitialize(IAdapter adapter)
    {
        // Overwrites DefaultSelection with whatever the data source's initialization returns, so a
        // repeat call can reset an earlier selection to null.
        DefaultSelection = await DataSource.Initialize(adapter);
    }

    protected override SearchItem ConvertToSearchItem(SearchItem item)
    {
        return item;
    }

    public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
    {
        return DataSource.GetByMId(scannedItem.TagValueOrDefault());
    }

    public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
    {
        return results.Cast<SearchItem>().ToList();
    }

    public override string ScanViewTitle => null;
    /// <summary>
    /// Get-only, so it can be set only in the constructor, and each instance keeps the scan type it
    /// was built with.
    /// </summary>
    public override ScanItemType ScanItemType { get; }

    private static class OnlineLookupMethods
    {
        /// <summary>
        /// Reads the selected location from the current action, which must be a
        /// ReserveAssetsAction, and asks the locations service for that location's trips with the
        /// flag false. An invalid response shows a toast and returns an empty list. Otherwise the
        /// method invokes the callback and adds an All Trips entry first when more than one trip
        /// came back. For example, three trips give four items, while one trip gives just one item.
        /// </summary>
        public static async Task<(IEnumerable<SearchItem> Results, SearchItem Default)> GetTripsForReserveAction(IAdapter adapter, Action onLoadedData)
        {
            return await adapter.ShowProgressIndicatorFor<(IEnumerable<SearchItem> Results, SearchItem Default)>(async () =>
            {
                var action = AppData.CurrentAction.CastAs<ReserveAssetsAction>();
                var response = await IoC.Resolve<LocationsService>().GetTripsForLocation(action.SelectedLocation.TId, false);

                if (response.IsInvalid)
                {
                    adapter.ShowToast(LocalizableStrings.UnableToLoadTrips);
                    return (Enumerable.Empty<SearchItem>(), null);
                }

                onLoadedData?.Invoke();

                var results = new List<SearchItem>();

                if (response.Data.Count() > 1)
                {
                    results.Add(new SearchItem
                    {
                        DisplayText = LocalizableStrings.AllTrips,
                        MId = ReserveAssetsSelectOrderController.AllTrips,
                        RawObject = ReserveAssetsSelectOrderController.AllTrips
                    });
                }

                // RawObject here is the trip number string, not the trip object, which matches the
                // string stored in the All Trips entry.
                results.AddRange(response.Data.Select(trip => new SearchItem
                {
                    DisplayText = trip.TripNumber,
                    MId = trip.TripNumber,
                    SecondaryText = new List<string> { trip.TruckName },
                    RawObject = trip.TripNumber
                }));

                return (results, null);
            }, null, null, null, LocalizableStrings.RetrieveTripsProgressMessage);
        }

        public static async Task<(IEnumerable<SearchItem> Results, SearchItem Default)> GetTripsForUnloadTripTruck(IAdapter adapter, Action onLoadedData)
        {
            var action = AppData.CurrentAction.CastAs<UnloadTruckAction>();

            // With no truck on the unload action, the method returns an empty list without calling
            // the server or showing progress.
            if (action.Truck == null)
            {
                return (Enumerable.Empty<SearchItem>(), null);
            }

            return await adapter.ShowProgressIndicatorFor<(IEnumerable<SearchItem> Results, SearchItem Default)>(async () =>
            {
                var response = await IoC.Resolve<TrucksService>().GetTripsForTruck(action.Truck.TId);

                if (response.IsInvalid)
                {
                    adapter.ShowToast(LocalizableStrings.UnableToLoadTrips);
                    return (Enumerable.Empty<SearchItem>(), null);
                }

                onLoadedData?.Invoke();

                // The default is the first trip flagged as the last trip number used. If no trip
                // is flagged, the default is null and nothing is preselected.
                var defaultSelection = response.Data
                    .Where(t => t.IsLastTripNumberUsed)
                    .Select(trip => new SearchItem
                    {
                        TId = trip.Id,
                        DisplayText = trip.TripNumber,
                        MId = trip.TripNumber,
                        RawObject = trip
                    })
                    .FirstOrDefault();

                // Unlike the location lookups, these items carry the trip id in TId and have no
                // truck-name secondary text. The query is deferred, so items are built only when
                // the list is enumerated.
                var results = response.Data.Select(trip => new SearchItem
                {
                    TId = trip.Id,
                    DisplayText = trip.TripNumber,
                    MId = trip.TripNumber,
                    RawObject = trip
                });

                return (results, defaultSelection);
            }, null, null, null, LocalizableStrings.RetrieveTripsProgressMessage);
        }

        public static async Task<(IEnumerable<SearchItem> Results, SearchItem Default)> GetTripsForDefaultLocation(IAdapter adapter, Action onLoadedData)
        {
            return await adapter.ShowProgressIndicatorFor<(IEnumerable<SearchItem> Results, SearchItem Default)>(async () =>
            {
                // Uses the session's default location id, and .Value throws
                // InvalidOperationException if that nullable id is unset. Passing false is the
                // only difference from the load-truck-info variant below.
                var response = await IoC.Resolve<LocationsService>().GetTripsForLocation(IoC.Resolve<IPreferencesManager>().AuthenticationSession.DefaultLocationTId.Value, false);
    
                if (response.IsInvalid)
                {
                    adapter.ShowToast(LocalizableStrings.UnableToLoadTrips);
                    return (Enumerable.Empty<SearchItem>(), null);
                }
    
                // The callback runs only after a valid response, never on failure.
                onLoadedData?.Invoke();

                var results = response.Data.Select(trip => new SearchItem
                {
                    DisplayText = trip.TripNumber,
                    MId = trip.TripNumber,
                    SecondaryText = new List<string> { trip.TruckName },
                    RawObject = trip
                });

                return (results, null);
            }, null, null, null, LocalizableStrings.RetrieveTripsProgressMessage);
        } 
        
        public static async Task<(IEnumerable<SearchItem> Results, SearchItem Default)> GetTripsForDefaultLocationWithLoadTruckInfo(IAdapter adapter, Action onLoadedData)
        {
            return await adapter.ShowProgressIndicatorFor<(IEnumerable<SearchItem> Results, SearchItem Default)>(async () =>
            {
                // Same as the default-location lookup, except that it passes true as the second
                // argument to GetTripsForLocation.
                var response = await IoC.Resolve<LocationsService>().GetTripsForLocation(IoC.Resolve<IPreferencesManager>().AuthenticationSession.DefaultLocationTId.Value, true);
    
                if (response.IsInvalid)
                {
                    adapter.ShowToast(LocalizableStrings.UnableToLoadTrips);
                    return (Enumerable.Empty<SearchItem>(), null);
                }
    
                onLoadedData?.Invoke();

                var results = response.Data.Select(trip => new SearchItem
                {
                    DisplayText = trip.TripNumber,
                    MId = trip.TripNumber,
                    SecondaryText = new List<string> { trip.TruckName },
                    RawObject = trip
                });

                return (results, null);
            }, null, null, null, LocalizableStrings.RetrieveTripsProgressMessage);
        }
    }
}
