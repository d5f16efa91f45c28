/*
 * Supplies asset families to a search list from a repository resolved at construction. Search
 * returns every repository match: names starting with the filter come first, with an exact match
 * at the top, then the others with names containing the filter ahead. Default items are all
 * families sorted by lower-cased name. Initialize and GetByMId always return null.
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
    public class AssetFamilySearchDataSource : ISearchDataSource<AssetFamily>
    {
        private readonly AssetFamilyRepository repository;

        public AssetFamilySearchDataSource()
        {
            repository = IoC.Resolve<AssetFamilyRepository>();
        }

        public async Task<AssetFamily> Initialize(IAdapter adapter)
        {
            return await Task.FromResult((AssetFamily)null);
        }

        /// <summary>
        /// A null filter throws in StartsWith. With filter "tank", the names "Tanker", "tank" and
        /// "Big Tank" come back as tank, Tanker, Big Tank.
        /// </summary>
        public IList<AssetFamily> Search(string filter, Action cancellationCheckpoint = null)
        {
            cancellationCheckpoint?.Invoke();

            // Checkpoints between stages give the caller a chance to stop before the sorting work.
            var allAssetFamilies = repository
                .SearchAssetFamilies(filter);
            cancellationCheckpoint?.Invoke();

            // Sorted in this order so that if the user is on a system that supports case insensitive filtering, they will get both name matches as well as "starts with"
            var result = allAssetFamilies.Where(af => af.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(af => af.Name.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
                .ThenBy(af => af.Name.ToLower())
                .ToList();

            cancellationCheckpoint?.Invoke();

            // Computed once outside the lambda, so the filter is not lower-cased again for every
            // item.
            var filterLower = filter.ToLower();
            var filteredResult = allAssetFamilies.Where(af => !af.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(af => af.Name.ToLower().Contains(filterLower))
                .ThenBy(af => af.Name.ToLower());

            // The second query only runs when ToList enumerates it here.
            var finalResult = result.Concat(filteredResult).ToList();

            cancellationCheckpoint?.Invoke();

            return finalResult;
        }

        public int TotalItemsAvailable()
        {
            // This is the repository's total, not the number of search matches.
            return repository.CountAssetFamilies();
        }

        public IList<AssetFamily> GetDefaultItems()
        {
            return repository.GetAll()
                .OrderBy(o => o.Name.ToLower())
                .ToList();
        }

        public AssetFamily GetById(int id)
        {
            return repository.Get(id);
        }

        public AssetFamily GetByMId(string mId)
        {
            return null;
        }
    }
}
