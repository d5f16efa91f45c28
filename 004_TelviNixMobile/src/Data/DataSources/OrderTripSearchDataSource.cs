/*
 * Serves trip search backed by an OrderRepository resolved at construction. Search takes the
 * repository's matches for the filter and reorders them. Trip numbers that start with the filter
 * come first, with an exact match ahead of those, and the remainder follows. The optional
 * checkpoint runs after fetching and after each ordering stage so a caller can abort a search in
 * progress.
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
    public class OrderTripSearchDataSource : ISearchDataSource<OrderTrip>
    {
        private readonly OrderRepository repository;

        public OrderTripSearchDataSource()
        {
            this.repository = IoC.Resolve<OrderRepository>();
        }

        public async Task<OrderTrip> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<OrderTrip>(null);
        }

        public IList<OrderTrip> Search(string filter, Action cancellationCheckpoint = null)
        {
            var headers = this.repository.SearchTrips(filter);
            cancellationCheckpoint?.Invoke();

            // With filter T1 and trips XT1, T10 and T1, this group holds T1 then T10. XT1 does not
            // start with T1, so it falls into the next group.
            var exactStartingCodes = headers.Where(t => t.TripNumber.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(o => o.TripNumber.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
                .ThenBy(t => t.TripNumber.ToLower())
                .ToList();
            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();

            // Trip numbers that contain the filter lead the remainder, and ties break on lowercase
            // trip number.
            var matchedDescriptions = headers.Where(t => !t.TripNumber.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(t=>t.TripNumber.ToLower().Contains(filterLower))
                .ThenBy(t => t.TripNumber.ToLower());
            var allMatched = exactStartingCodes.Concat(matchedDescriptions).ToList();
            cancellationCheckpoint?.Invoke();

            return allMatched;
        }

        public int TotalItemsAvailable()
        {
            return this.repository.CountTrips();
        }

        public IList<OrderTrip> GetDefaultItems()
        {
            // The default list is every trip, sorted by lowercase trip number.
            return this.repository.GetAllTrips().OrderBy(h => h.TripNumber.ToLower()).ToList();
        }

        public OrderTrip GetById(int id)
        {
            // Trips have no id lookup; GetByMId resolves them by trip number.
            return null;
        }

        public OrderTrip GetByMId(string mId)
        {
            return this.repository.GetTripByTripNumber(mId);
        }
    }
}
