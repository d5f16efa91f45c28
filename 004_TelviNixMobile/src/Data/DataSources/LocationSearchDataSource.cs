/*
 * Provides location search scoped by a SearchLocationType chosen at construction and, for the
 * default list and the count, by an optional filter string. Search turns the type into the type
 * names sent to the repository, then ranks the results in two groups: MId prefix matches with an
 * exact MId first, followed by the rest ordered by name. The cancellation callback is called after
 * fetching, after the first group and after combining. Default items and counts branch on the same
 * type but call type-specific repository queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class LocationSearchDataSource : ISearchDataSource<Location>
    {
        private readonly LocationRepository locationRepository;
        private readonly TruckRepository truckRepository;
        private readonly SearchLocationType searchLocationType;
        /// <summary>
        /// When set, this overrides the type for the default list and the count; Search does not
        /// use it.
        /// </summary>
        private readonly string locationFilter;
        private readonly bool includeLimitedPermissionLocations;

        public LocationSearchDataSource(SearchLocationType searchLocationType, string locationFilter, bool includeLimitedPermissionLocations)
        {
            locationRepository = IoC.Resolve<LocationRepository>();
            truckRepository = IoC.Resolve<TruckRepository>();
            this.searchLocationType = searchLocationType;
            this.locationFilter = locationFilter;
            this.includeLimitedPermissionLocations = includeLimitedPermissionLocations;
        }

        public async Task<Location> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<Location>(null);
        }

        public IList<Location> Search(string filter, Action cancellationCheckpoint = null)
        {
            // All sends null to the repository, BranchAndTruck expands to the Branch and Truck
            // names, and any other value is sent as its own enum name, e.g. Reseller becomes
            // ["Reseller"].
            string[] searchSelect;
            switch (searchLocationType)
            {
                case SearchLocationType.All:
                    searchSelect = null;
                    break;
                case SearchLocationType.BranchAndTruck:
                    searchSelect = new[] { SearchLocationType.Branch.ToString(), SearchLocationType.Truck.ToString() };
                    break;
                default:
                    searchSelect = new[] { searchLocationType.ToString() };
                    break;
            }

            var locations = locationRepository.Search(filter, searchSelect, includeLimitedPermissionLocations);
            cancellationCheckpoint?.Invoke();

            // Sorting the equality test descending puts true first, so with filter 'ab12' an MId
            // 'AB12' precedes 'ab123'; the remaining prefix hits follow by lowercased MId.
            var sortedExactMatches = locations
                .Where(l => l.MId.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(l => l.MId.Equals(filter, StringComparison.CurrentCultureIgnoreCase)) // Exact match first
                .ThenBy(l => l.MId.ToLower())
                .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();

            // Every location missing the MId prefix lands here, so each result appears exactly
            // once. Name-prefix hits come first, then names containing the filter, then the rest,
            // each group by lowercased name; with filter 'north', 'North Yard' precedes 'Depot
            // North', which precedes names without it.
            var sortedPartialExactMatches = locations
                .Where(l => !l.MId.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(l => l.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .ThenByDescending(l => l.Name.ToLower().Contains(filterLower))
                .ThenBy(l => l.Name.ToLower());

            // ToList forces the deferred second group only now, so the name ranking runs after the
            // previous checkpoint and before the final one.
            List<Location> combinedResults = sortedExactMatches.Concat(sortedPartialExactMatches).ToList();
            cancellationCheckpoint?.Invoke();

            return combinedResults;
        }

        public int TotalItemsAvailable()
        {
            // When locationFilter.HasValue() holds, the count comes from the filter and the type
            // is not consulted.
            if (locationFilter.HasValue())
                return locationRepository.CountByFilter(locationFilter);

            switch (searchLocationType)
            {
                case SearchLocationType.Branch:
                    return locationRepository.CountBranches(includeLimitedPermissionLocations);
                
                case SearchLocationType.Reseller:
                    return locationRepository.CountResellerLocations();
                
                case SearchLocationType.Supplier:
                    return locationRepository.CountSupplierLocations();
                
                case SearchLocationType.Truck:
                    return locationRepository.CountTrucks();
                
                case SearchLocationType.BranchAndTruck:
                    // The combined count passes false for limited-permission branches and adds the
                    // truck count.
                    return locationRepository.CountBranches(includeLimitedPermissionLocations: false) + locationRepository.CountTrucks();
                
                default:
                    // All, and any value not listed, counts every location using the flag.
                    return locationRepository.CountAllLocations(includeLimitedPermissionLocations);
            }
        }

        public IList<Location> GetDefaultItems()
        {
            // Each branch only picks a query; it runs once further down, where one shared sort
            // applies to every case.
            Func<List<Location>> defaultItemsFunc;

            // Check for a configured location filter
            if (locationFilter.HasValue())
            {
                defaultItemsFunc = () => locationRepository.GetByFilter(locationFilter).ToList();
            }
            else
            {
                switch (searchLocationType)
                {
                    case SearchLocationType.Branch:
                        defaultItemsFunc = () => locationRepository.GetBranchLocations(includeLimitedPermissionLocations).ToList();
                        break;
                    case SearchLocationType.Reseller:
                        defaultItemsFunc = () => locationRepository.GetResellerLocations().ToList();
                        break;
                    case SearchLocationType.Supplier:
                        defaultItemsFunc = () => locationRepository.GetSupplierLocations().ToList();
                        break;
                    case SearchLocationType.Truck:
                        // Trucks come from the truck repository, and Cast requires each returned
                        // truck to be a Location or it throws.
                        defaultItemsFunc = () => truckRepository.GetTrucks().Cast<Location>().ToList();
                        break;
                    case SearchLocationType.BranchAndTruck:
                        defaultItemsFunc = () => locationRepository.GetByLocationType([LocationType.Truck, LocationType.Branch]).ToList();
                        break;
                    default:
                        defaultItemsFunc = () => locationRepository.GetAllLocations(includeLimitedPermissionLocations).ToList();
                        break;
                }
            }

            // SortOrder decides first; within equal SortOrder names compare lowercased, so 'apple'
            // precedes 'Banana'.
            var sortedItems = defaultItemsFunc().OrderBy(l => l.SortOrder).ThenBy(l => l.Name.ToLower()).ToList();

            return sortedItems;
        }

        public Location GetById(int id)
        {
            var location = locationRepository.GetLocation(id);
            return location;
        }

        /// <summary>
        /// Unlike GetById, this lookup applies the limited-permission flag.
        /// </summary>
        public Location GetByMId(string mId)
        {
            var location = locationRepository.GetByMId(mId, includeLimitedPermissionLocations);
            return location;
        }
    }
}
