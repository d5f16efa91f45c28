/*
 * Serves search over order item owner flags held by an OrderItemOwnerFlagRepository resolved at
 * construction. Search ranks the repository's matches in two tiers. Flags whose accounting code
 * starts with the filter come first, with an exact code ahead of them, and the rest are ranked by
 * description. Flags are looked up by numeric id, and GetByMId returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class OwnerFlagSearchDataSource : ISearchDataSource<OrderItemOwnerFlag>
    {
        private readonly OrderItemOwnerFlagRepository repository;

        public OwnerFlagSearchDataSource()
        {
            this.repository = IoC.Resolve<OrderItemOwnerFlagRepository>();
        }

        public async Task<OrderItemOwnerFlag> Initialize(IAdapter adapter)
        {
            // Completes immediately with no preselected flag.
            return await Task.FromResult<OrderItemOwnerFlag>(null);
        }

        public IList<OrderItemOwnerFlag> Search(string filter, Action cancellationCheckpoint = null)
        {
            var headers = this.repository.SearchOwnerFlags(filter);
            cancellationCheckpoint?.Invoke();

            // Ignoring case, an exact accounting code sorts ahead of codes that merely start with
            // the filter.
            var exactStartingCodes = headers.Where(o => o.AccountingCode.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(o => o.AccountingCode.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
                .ThenBy(o => o.AccountingCode.ToLower())
                .ToList();
            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();

            // The rest are ranked by description: those starting with the filter, then those
            // containing it, then alphabetical. With filter fr, descriptions Other, Airfreight and
            // Freight order as Freight, Airfreight, Other.
            var matchedDescriptions = headers.Where(o => !o.AccountingCode.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(o => o.Description.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .ThenByDescending(o => o.Description.ToLower().Contains(filterLower))
                .ThenBy(o => o.Description.ToLower());
            var allMatched = exactStartingCodes.Concat(matchedDescriptions).ToList();
            cancellationCheckpoint?.Invoke();

            return allMatched;
        }

        public int TotalItemsAvailable()
        {
            return this.repository.CountOwnerFlags();
        }

        public IList<OrderItemOwnerFlag> GetDefaultItems()
        {
            // The default list is every flag, sorted by lowercase accounting code.
            return this.repository.GetAll().OrderBy(h => h.AccountingCode.ToLower()).ToList();
        }

        public OrderItemOwnerFlag GetById(int id)
        {
            return this.repository.Get(id);
        }

        public OrderItemOwnerFlag GetByMId(string mId)
        {
            return null;
        }
    }
}
