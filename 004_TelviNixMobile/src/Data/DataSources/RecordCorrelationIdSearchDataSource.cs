/*
 * Searches record correlations of one type, fixed at construction, by correlation id, and looks
 * them up by numeric id or by correlation id. The ranking uses the same two groups as the rack
 * sources, except that no alphabetical tie-break is applied.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class RecordCorrelationIdSearchDataSource : ISearchDataSource<RecordCorrelation>
    {
        private readonly RecordCorrelationRepository repository;
        private readonly RecordCorrelationType recordCorrelationType;

        public RecordCorrelationIdSearchDataSource(RecordCorrelationType recordCorrelationType)
        {
            repository = IoC.Resolve<RecordCorrelationRepository>();
            this.recordCorrelationType = recordCorrelationType;
        }

        public async Task<RecordCorrelation> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<RecordCorrelation>(null);
        }

        public IList<RecordCorrelation> Search(string filter, System.Action cancellationCheckpoint = null)
        {
            // Retrieve entries from our stash.
            cancellationCheckpoint?.Invoke();
            // filter must be non-null, since StartsWith and ToLower are called on it below.
            var items = repository.Search(recordCorrelationType, filter);

            // Sort results based on terms
            cancellationCheckpoint?.Invoke();

            // Ids starting with the filter come first with an exact match on top; since LINQ
            // ordering is stable and there is no ThenBy, the remaining ties keep the repository's
            // order.
            var startsWithResults = items
                .Where(id => id.CorrelationId.StartsWith(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(id => id.CorrelationId.Equals(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();
            // Other ids follow, those containing the lower-cased filter first. For filter "ab"
            // with ids returned as abx, AB, xab and zz, the result is AB, abx, xab, zz.
            var containsResults = items
                .Where(id => !id.CorrelationId.StartsWith(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(id => id.CorrelationId.ToLower().Contains(filterLower));

            var retVal = startsWithResults.Concat(containsResults).ToList();

            cancellationCheckpoint?.Invoke();

            return retVal;
        }

        public int TotalItemsAvailable()
        {
            return repository.Count(recordCorrelationType);
        }

        public IList<RecordCorrelation> GetDefaultItems()
        {
            // Unlike Search, the default list is sorted by lower-cased correlation id.
            return repository.GetAllByType(recordCorrelationType).OrderBy(id => id.CorrelationId.ToLower()).ToList();
        }

        public RecordCorrelation GetById(int id)
        {
            return repository.Get(id);
        }

        public RecordCorrelation GetByMId(string mId)
        {
            // The string key is matched against correlation ids.
            return repository.GetByCorrelationId(mId);
        }
    }
}
