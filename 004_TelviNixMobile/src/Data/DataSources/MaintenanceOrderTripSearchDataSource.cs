/*
 * Searches maintenance order trips by trip number. Search fetches matching trips, then returns
 * trip-number prefix matches first, with an exact match at the top, followed by the remaining
 * trips, those containing the filter ahead of the others, each group sorted by lowercased trip
 * number. The default list is every trip in case-insensitive trip-number order, and the MId lookup
 * resolves a trip by its trip number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class MaintenanceOrderTripSearchDataSource : ISearchDataSource<OrderTrip>
    {
        private readonly MaintenanceOrderRepository repository;

        public MaintenanceOrderTripSearchDataSource()
        {
            repository = IoC.Resolve<MaintenanceOrderRepository>();
        }

        public async Task<OrderTrip> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<OrderTrip>(null);
        }

        public IList<OrderTrip> Search(string filter, Action cancellationCheckpoint = null)
        {
            var trips = repository.SearchTrips(filter);
            cancellationCheckpoint?.Invoke();

            // Booleans sort false before true, so ordering the equality test descending lifts an
            // exact match; with filter 'T10', 'T10' precedes 'T100' and 'T105'.
            var sortedExactMatches = trips
                .Where(t => t.TripNumber.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(o => o.TripNumber.Equals(filter, StringComparison.CurrentCultureIgnoreCase)) // Exact match first
                .ThenBy(t => t.TripNumber.ToLower())
                .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();

            // Everything the prefix test rejects lands here, so no trip appears twice; 'XT10'
            // contains 'T10' and so outranks a trip that lacks it.
            var sortedPartialExactMatches = trips
                .Where(t => !t.TripNumber.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(t => t.TripNumber.ToLower().Contains(filterLower))
                .ThenBy(t => t.TripNumber.ToLower());

            var combinedResults = sortedExactMatches.Concat(sortedPartialExactMatches)
                .ToList();

            cancellationCheckpoint?.Invoke();

            return combinedResults;
        }

        public int TotalItemsAvailable()
        {
            return repository.CountTrips();
        }

        public IList<OrderTrip> GetDefaultItems()
        {
            // No search ranking applies here, only the lowercased trip number.
            var orderTrips = repository.GetAllTrips()
                .OrderBy(h => h.TripNumber.ToLower())
                .ToList();
            
            return orderTrips;
        }

        public OrderTrip GetById(int id)
        {
            return null;
        }

        public OrderTrip GetByMId(string mId)
        {
            var orderTrip = repository.GetTripByTripNumber(mId);
            return orderTrip;
        }
    }
}
