/*
 * Searches material codes by name and offers every code, sorted by name, as the default list.
 * Search materialises the repository matches once, then ranks them in two groups: names starting
 * with the filter, with an exact name first, and then the rest, those containing the filter ahead
 * of the others, each alphabetised case-insensitively. The optional callback is called after
 * fetching, after the first group and after combining.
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
    public class MaterialCodeSearchDataSource : ISearchDataSource<MaterialCode>
    {
        private readonly MaterialCodeRepository repository;

        public MaterialCodeSearchDataSource()
        {
            repository = IoC.Resolve<MaterialCodeRepository>();
        }

        public async Task<MaterialCode> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<MaterialCode>(null);
        }

        public IList<MaterialCode> Search(string filter, Action cancellationCheckpoint = null)
        {
            // ToList runs the repository query once, so both ranking passes below read the same
            // in-memory list.
            var materialCodes = repository.SearchMaterialCodes(filter).ToList();
            cancellationCheckpoint?.Invoke();

            var sortedExactMatches = materialCodes
                .Where(c => c.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(c => c.Name.Equals(filter, StringComparison.CurrentCultureIgnoreCase)) // Exact match first
                .ThenBy(c => c.Name.ToLower())
                .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();

            // With filter 'steel', 'Stainless steel' contains it and comes before a code with no
            // occurrence; prefix hits such as 'Steel bar' were already taken by the first group.
            var sortedPartialExactMatches = materialCodes
                .Where(c => !c.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(af => af.Name.ToLower().Contains(filterLower))
                .ThenBy(c => c.Name.ToLower());

            // Concat keeps the prefix group ahead, and ToList runs the deferred second group
            // before the last checkpoint.
            var combinedResults = sortedExactMatches.Concat(sortedPartialExactMatches)
                .ToList();

            cancellationCheckpoint?.Invoke();

            return combinedResults;
        }

        public int TotalItemsAvailable()
        {
            return repository.CountMaterialCodes();
        }

        public IList<MaterialCode> GetDefaultItems()
        {
            var maintenanceCodes = repository.GetAll()
                .OrderBy(o => o.Name.ToLower())
                .ToList();

            return maintenanceCodes;
        }

        public MaterialCode GetById(int id)
        {
            var maintenanceCode = repository.Get(id);
            return maintenanceCode;
        }

        public MaterialCode GetByMId(string mId)
        {
            return null;
        }
    }
}
