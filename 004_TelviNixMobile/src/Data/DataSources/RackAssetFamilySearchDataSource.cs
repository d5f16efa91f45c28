/*
 * Searches asset families limited to those linked to one rack, through the ISearchDataSource
 * contract. Rack links come from RackAssetFamilyRepository and family records from
 * AssetFamilyRepository. With no rack id, Search and GetDefaultItems return empty lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class RackAssetFamilySearchDataSource : ISearchDataSource<AssetFamily>
    {
        private readonly RackAssetFamilyRepository rackAssetFamilyRepository;
        private readonly AssetFamilyRepository assetFamilyRepository;
        private readonly int? rackId;

        public RackAssetFamilySearchDataSource(int? rackId)
        {
            rackAssetFamilyRepository = IoC.Resolve<RackAssetFamilyRepository>();
            assetFamilyRepository = IoC.Resolve<AssetFamilyRepository>();

            this.rackId = rackId;
        }

        public async Task<AssetFamily> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<AssetFamily>(null);
        }

        /// <summary>
        /// filter must be non-null, since StartsWith and ToLower are called on it. The optional
        /// checkpoint is invoked between each stage.
        /// </summary>
        public IList<AssetFamily> Search(string filter, System.Action cancellationCheckpoint = null)
        {
            if (rackId.DoesNotHaveValue())
            {
                return new List<AssetFamily>();
            }

            //First, find all the asset families that are allowed by the rack
            cancellationCheckpoint?.Invoke();
            // Select is lazy, so reading the rack's links is deferred until the ids are
            // enumerated.
            var familyIds = rackAssetFamilyRepository.GetByRack(rackId.Value).Select(raf => raf.AssetFamilyId);

            // Retrieve entries from our stash.
            cancellationCheckpoint?.Invoke();
            var items = assetFamilyRepository.SearchAssetFamilies(filter, familyIds);

            // Sort results based on terms
            cancellationCheckpoint?.Invoke();

            // Names starting with the filter come first, an exact case-insensitive match on top
            // because descending order puts true before false, then by lower-cased name. For
            // filter "ab" and names Abc, Ab, xab and Qz, the result is Ab, Abc, xab, Qz.
            var startsWithResults = items
                .Where(af => af.Name.StartsWith(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(af => af.Name.Equals(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .ThenBy(af => af.Name.ToLower())
                .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();
            // Remaining names follow, those containing the lower-cased filter ahead of others,
            // each group by lower-cased name.
            var containsResults = items
                .Where(af => !af.Name.StartsWith(filter, System.StringComparison.CurrentCultureIgnoreCase))
                .OrderByDescending(af => af.Name.ToLower().Contains(filterLower))
                .ThenBy(af => af.Name.ToLower());

            var retVal = startsWithResults.Concat(containsResults).ToList();

            cancellationCheckpoint?.Invoke();

            return retVal;
        }

        public int TotalItemsAvailable()
        {
            // Passes rackId through even when it has no value, unlike Search.
            return rackAssetFamilyRepository.CountAssetFamilies(rackId);
        }

        public IList<AssetFamily> GetDefaultItems()
        {
            if (rackId.DoesNotHaveValue())
            {
                return new List<AssetFamily>();
            }

            var familyIds = rackAssetFamilyRepository.GetByRack(rackId.Value).Select(raf => raf.AssetFamilyId);
            return assetFamilyRepository.GetMany(familyIds).OrderBy(o => o.Name.ToLower()).ToList();
        }

        /// <summary>
        /// Looks up by id without checking that the family is linked to the rack.
        /// </summary>
        public AssetFamily GetById(int id)
        {
            return assetFamilyRepository.Get(id);
        }

        public AssetFamily GetByMId(string mId)
        {
            return null;
        }
    }
}
