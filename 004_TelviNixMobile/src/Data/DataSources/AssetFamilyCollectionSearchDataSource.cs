/*
 * Supplies asset family collections to a search list from a repository resolved once at
 * construction. Search takes the repository's matches for the filter and puts names that start
 * with the filter first, with an exact match at the top. The remaining matches follow, with names
 * containing the filter ahead of the rest. Default items are the whole repository sorted by
 * lower-cased name. Initialize and GetByMId always return null.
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
    public class AssetFamilyCollectionSearchDataSource : ISearchDataSource<AssetFamilyCollection>
    {
        private readonly AssetFamilyCollectionRepository repository;

        public AssetFamilyCollectionSearchDataSource()
        {
            repository = IoC.Resolve<AssetFamilyCollectionRepository>();
        }

        public async Task<AssetFamilyCollection> Initialize(IAdapter adapter)
        {
            return await Task.FromResult((AssetFamilyCollection)null);
        }

        /// <summary>
        /// The filter must not be null, since StartsWith and ToLower are called on it. The two
        /// partitions use the same StartsWith test, so every repository match appears exactly once.
        /// For example, filter "ab" with names "Abc", "ab", "Xab" and "Xyz" gives ab, Abc, then
        /// Xab, Xyz.
        /// </summary>
        public IList<AssetFamilyCollection> Search(string filter, Action cancellationCheckpoint = null)
        {
            // The optional checkpoint is called between stages, so the caller gets a chance to
            // interrupt a long search.
            cancellationCheckpoint?.Invoke();

            // The repository decides which items match; the steps below only reorder them and
            // never add any.
            var allAssetFamilyCollections = repository
                .SearchAssetFamilyCollections(filter);
            cancellationCheckpoint?.Invoke();

            // Sorted in this order so that if the user is on a system that supports case insensitive filtering, they will get both name matches as well as "starts with"
            var result = allAssetFamilyCollections.Where(afc => afc.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(afc => afc.Name.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
                .ThenBy(afc => afc.Name.ToLower())
                .ToList();

            cancellationCheckpoint?.Invoke();

            // The filter is lower-cased once so that the Contains test compares lower-case with
            // lower-case; ties then sort alphabetically.
            var filterLower = filter.ToLower();
            var filteredResult = allAssetFamilyCollections.Where(afc => !afc.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(afc => afc.Name.ToLower().Contains(filterLower))
                .ThenBy(afc => afc.Name.ToLower());

            // The second query is deferred and only runs here, when ToList enumerates it. Concat
            // keeps the starts-with block in front.
            var finalResult = result.Concat(filteredResult).ToList();

            cancellationCheckpoint?.Invoke();

            return finalResult;
        }

        public int TotalItemsAvailable()
        {
            return repository.CountAssetFamilyCollections();
        }

        public IList<AssetFamilyCollection> GetDefaultItems()
        {
            // ToLower makes the sort ignore case, so "apple" and "Apple" sort together.
            return repository.GetAll()
                .OrderBy(o => o.Name.ToLower())
                .ToList();
        }

        public AssetFamilyCollection GetById(int id)
        {
            return repository.Get(id);
        }

        public AssetFamilyCollection GetByMId(string mId)
        {
            return null;
        }
    }
}
