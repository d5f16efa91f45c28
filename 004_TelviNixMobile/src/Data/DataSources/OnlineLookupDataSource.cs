/*
 * Wraps a caller-supplied asynchronous lookup as a searchable in-memory list. Initialize must run
 * first. It invokes the lookup, caches the items it returns and returns the item the lookup marks
 * as selected. The lookup is handed a callback that sets HasLoadedData, so that flag changes only
 * if the lookup calls it. Search, GetDefaultItems, GetById and GetByMId then all read the cached
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class OnlineLookupDataSource : ISearchDataSource<SearchItem>
    {
        /// <summary>
        /// Null until Initialize completes; Search and TotalItemsAvailable guard against that,
        /// while the other lookups expect Initialize to have run.
        /// </summary>
        private List<SearchItem> items;

        private readonly Func<IAdapter, Action, Task<(IEnumerable<SearchItem> Items, SearchItem selectedItem)>> lookupMethod;

        public OnlineLookupDataSource(Func<IAdapter, Action, Task<(IEnumerable<SearchItem> Items, SearchItem selectedItem)>> lookupMethod)
        {
            this.lookupMethod = lookupMethod;
        }

        public bool HasLoadedData { get; private set; }

        public async Task<SearchItem> Initialize(IAdapter adapter)
        {
            var loadResult = await this.lookupMethod(adapter, () =>
            {
                this.HasLoadedData = true;
            });
            this.items = loadResult.Items.ToList();
            return loadResult.selectedItem;
        }

        public IList<SearchItem> Search(string filter, Action cancellationCheckpoint = null)
        {
            if (this.items == null)
            {
                return new List<SearchItem>();
            }

            var filterLower = filter.ToLower();

            // Keeps items whose MId contains the filter, ignoring case, and filter must not be
            // null. With MIds AB1, XAB, ab and B2 and filter ab, this keeps AB1, XAB and ab, and
            // the steps below order them ab, AB1, XAB.
            var results = this.items.Where(i => i.MId.ToLower().Contains(filterLower)).ToList();
            cancellationCheckpoint?.Invoke();

            // Prefix matches come first, with an exact match ahead of them and the rest
            // alphabetical by lowercase MId.
            var exactStartingCodes = results.Where(i => i.MId.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase)).OrderByDescending(i => i.MId.Equals(filter, StringComparison.CurrentCultureIgnoreCase)).ThenBy(i => i.MId.ToLower())
                .ToList();
            cancellationCheckpoint?.Invoke();

            var matchedDescriptions = results
                .Where(i => !i.MId.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase)).OrderByDescending(i => i.MId.ToLower().Contains(filterLower)).ThenBy(i => i.MId.ToLower());
            var allMatched = exactStartingCodes.Concat(matchedDescriptions).ToList();
            cancellationCheckpoint?.Invoke();

            return allMatched;
        }

        public int TotalItemsAvailable()
        {
            return this.items?.Count ?? 0;
        }

        public IList<SearchItem> GetDefaultItems()
        {
            return this.items.OrderBy(i => i.MId).ToList();
        }

        public SearchItem GetById(int id)
        {
            // Id 0 yields null without searching. Only positive TIds can match, and
            // SingleOrDefault throws if two items share the id.
            return id == 0 ? null :  this.items.SingleOrDefault(i => i.TId>0 && i.TId == id);
            
        }

        public SearchItem GetByMId(string mId)
        {
            // Matches ignoring case, so two MIds differing only in case make SingleOrDefault
            // throw.
            return this.items.SingleOrDefault(i => i.MId.Equals(mId, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
