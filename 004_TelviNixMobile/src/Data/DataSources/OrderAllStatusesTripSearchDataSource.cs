/*
 * Serves trip search over trips of every order status, drawing all data from an OrderRepository
 * resolved at construction. Search lets the repository choose the matches, then reorders them so
 * trip numbers starting with the filter lead. It invokes the optional checkpoint after each stage
 * so a caller can abort between them.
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
    public class OrderAllStatusesTripSearchDataSource : ISearchDataSource<OrderTrip>
    {
        private readonly OrderRepository repository;

        public OrderAllStatusesTripSearchDataSource()
        {
            this.repository = IoC.Resolve<OrderRepository>();
        }

        public async Task<OrderTrip> Initialize(IAdapter adapter)
        {
            // Completes at once with no preselected trip.
            return await Task.FromResult<OrderTrip>(null);
        }

        public IList<OrderTrip> Search(string filter, Action cancellationCheckpoint = null)
        {
            var headers = this.repository.SearchTripsAllOrderStatuses(filter);
            cancellationCheckpoint?.Invoke();

            // An exact trip-number match comes first, then the other prefix matches
            // alphabetically, ignoring case.
            var exactStartingCodes = headers.Where(t => t.TripNumber.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(o => o.TripNumber.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
                .ThenBy(t => t.TripNumber.ToLower())
                .ToList();
            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();

            // In the remaining matches, trip numbers that contain the filter come first, then the
            // rest alphabetical by lowercase trip number.
            var matchedDescriptions = headers.Where(t => !t.TripNumber.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(t=>t.TripNumber.ToLower().Contains(filterLower))
                .ThenBy(t => t.TripNumber.ToLower());
            var allMatched = exactStartingCodes.Concat(matchedDescriptions).ToList();
            cancellationCheckpoint?.Invoke();

            return allMatched;
        }

        public int TotalItemsAvailable()
        {
            // Counts trips across all order statuses, while GetDefaultItems lists only trips with
            // an active undelivered order, so the two figures can differ.
            return this.repository.CountTripsAllOrderStatuses();
        }

        public IList<OrderTrip> GetDefaultItems()
        {
            return this.repository.GetTripsWithAnyActiveUndeliveredOrder().OrderBy(h => h.TripNumber.ToLower()).ToList();
        }

        public OrderTrip GetById(int id)
        {
            // Trips are not looked up by id here; callers resolve them with GetByMId using the
            // trip number.
            return null;
        }

        public OrderTrip GetByMId(string mId)
        {
            return this.repository.GetTripByTripNumber(mId);
        }
    }
}
