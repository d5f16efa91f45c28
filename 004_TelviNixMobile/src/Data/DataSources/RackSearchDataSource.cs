/*
 * Searches all racks by name, ranking results with the same two-group order as the rack asset
 * family source but with no rack restriction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class RackSearchDataSource : ISearchDataSource<Rack>
    {
        private readonly RackRepository repository;

        public RackSearchDataSource()
        {
            repository = IoC.Resolve<RackRepository>();
        }

        public async Task<Rack> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<Rack>(null);
        }

        /// <summary>
        /// filter must be non-null. Names starting with the filter come first with an exact
        /// case-insensitive match on top, then the rest with names containing the filter ahead of
        /// others, each group by lower-cased name. For filter "r1", names R10, r1, AR1 and B come
        /// out as r1, R10, AR1, B.
        /// </summary>
        public IList<Rack> Search(string filter, System.Action cancellationCheckpoint = null)
        {
            // Retrieve entries from our stash.
            cancellationCheckpoint?.Invoke();
            var items = repository.SearchRacks(filter);

            // Sort results based on terms
            cancellationCheckpoint?.Invoke();

            var startsWithResults = items
                .Where(r => r.Name.StartsWith(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(af => af.Name.Equals(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .ThenBy(af => af.Name.ToLower())
                .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();
            var containsResults = items
                .Where(r => !r.Name.StartsWith(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(r => r.Name.ToLower().Contains(filterLower))
                .ThenBy(r => r.Name.ToLower());

            var retVal = startsWithResults.Concat(containsResults).ToList();

            cancellationCheckpoint?.Invoke();

            return retVal;
        }

        public int TotalItemsAvailable()
        {
            return repository.CountRacks();
        }

        public IList<Rack> GetDefaultItems()
        {
            // The default list is every rack, sorted by lower-cased name.
            return repository.GetAll().OrderBy(r => r.Name.ToLower()).ToList();
        }

        public Rack GetById(int id)
        {
            return repository.Get(id);
        }

        public Rack GetByMId(string mId)
        {
            // Always returns null.
            return null;
        }
    }
}
