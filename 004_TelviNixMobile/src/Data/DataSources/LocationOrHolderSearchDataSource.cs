/*
 * Supplies a search source that mixes holders with branch locations, turning each repository
 * result into a LocationOrHolder through the two null-aware converters at the bottom. Search, the
 * default list and the count each draw from both repositories and merge them, with holders first
 * before any sort. Lookup by id goes to holders only, while lookup by MId tries holders and falls
 * back to locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class LocationOrHolderSearchDataSource : ISearchDataSource<LocationOrHolder>
    {
        private readonly HolderRepository holderRepository;
        private readonly LocationRepository locationRepository;
        /// <summary>
        /// Forwarded to the location search and the MId lookup; the default list and the count do
        /// not use it.
        /// </summary>
        private readonly bool includeLimitedPermissionLocations;

        public LocationOrHolderSearchDataSource(bool includeLimitedPermissionLocations)
        {
            holderRepository = IoC.Resolve<HolderRepository>();
            locationRepository = IoC.Resolve<LocationRepository>();
            this.includeLimitedPermissionLocations = includeLimitedPermissionLocations;
        }

        public async Task<LocationOrHolder> Initialize(IAdapter adapter)
        {
            return await Task.FromResult<LocationOrHolder>(null);
        }

        public IList<LocationOrHolder> Search(string filter, Action cancellationCheckpoint = null)
        {
            // Order is by display name alone, so holder and location hits end up interleaved
            // alphabetically. This uses the default string comparer rather than the lowercased key
            // used by GetDefaultItems.
            var results = GetMatchingLocationsOrHolders(filter)
                .OrderBy(lh => lh.ItemDisplayName)
                .ToList();

            return results;
        }

        public IEnumerable<LocationOrHolder> GetMatchingLocationsOrHolders(string input)
        {
            // The Select over holders stays deferred until the caller enumerates, whereas the
            // location list is materialised here; only locations of type Branch are searched.
            var locationsOrHolders = holderRepository.SearchHolders(input).Select(ToLocationOrHolder);
            var matchingLocations = locationRepository.Search(
                input,
                new[] { "Branch" },
                includeLimitedPermissionLocations).Select(ToLocationOrHolder).ToList();

            return locationsOrHolders.Concat(matchingLocations);
        }

        public int TotalItemsAvailable()
        {
            var locationsCount = locationRepository.CountLocationsWithDeliveryId();

            // Mirrors GetDefaultItems: all holders plus only the locations with a delivery id, not
            // the Branch-typed set that Search queries.
            return holderRepository.CountHolders() + locationsCount;
        }

        public IList<LocationOrHolder> GetDefaultItems()
        {
            var holders = GetDefaultHolders();
            var locations = locationRepository.GetAllLocationsWithDeliveryId().Select(ToLocationOrHolder);

            var locationsOrHolders = holders
                .Concat(locations)
                .OrderBy(h => h.ItemDisplayName.ToLower());

            return locationsOrHolders.ToList();
        }

        public IEnumerable<LocationOrHolder> GetDefaultHolders()
        {
            var locationsOrHolders = holderRepository.GetAll().Select(ToLocationOrHolder);

            return locationsOrHolders;
        }

        public LocationOrHolder GetById(int id)
        {
            // If the repository returns null, the converter passes null through instead of
            // building an empty wrapper.
            var holder = ToLocationOrHolder(holderRepository.Get(id));
            return holder;
        }

        public LocationOrHolder GetByMId(string mId)
        {
            // The ?? makes holders win: locations are consulted only when no holder has this MId,
            // so an MId 'X1' present in both returns the holder.
            var holder = ToLocationOrHolder(holderRepository.GetByHolderStr(mId)) ??
                   ToLocationOrHolder(locationRepository.GetByMId(mId, includeLimitedPermissionLocations));

            return holder;
        }

        private LocationOrHolder ToLocationOrHolder(Location location)
        {
            return location == null ? null : new LocationOrHolder(location);
        }

        /// <summary>
        /// Both converters map null to null, which is what lets GetByMId chain them with ?? and
        /// fall through to the next source.
        /// </summary>
        private LocationOrHolder ToLocationOrHolder(Holder holder)
        {
            return holder == null ? null : new LocationOrHolder(holder);
        }
    }
}
