/*
 * Supplies ownership records to a search list, narrowed by an optional set of ids and an optional
 * ownership type. Search pulls matches from the repository, keeps only positive ids, applies both
 * limits, then ranks names beginning with the filter ahead of the rest. The caller's cancellation
 * checkpoint is invoked between these stages so a search can be abandoned part way. The count,
 * default-list and by-id lookups consult the same two limits, and GetById returns null for any
 * record falling outside them.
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
    public class OwnershipSearchDataSource : ISearchDataSource<Ownership>
    {
        private readonly IOwnershipRepository repository;
        private readonly IEnumerable<int> limitToIds;
        private readonly OwnershipTypes? limitToType;

        /// <summary>
        /// Resolves the repository from IoC and forwards both limits to the main constructor.
        /// </summary>
        public OwnershipSearchDataSource(IEnumerable<int> limitToIds, OwnershipTypes? limitToType = null)
            : this(IoC.Resolve<OwnershipRepository>(), limitToIds, limitToType)
        {
        }

        public OwnershipSearchDataSource(IOwnershipRepository repository, IEnumerable<int> limitToIds, OwnershipTypes? limitToType)
        {
            // A null id set becomes empty, so every later Any() check reads it as "no id limit"
            // instead of throwing.
            this.limitToIds = limitToIds ?? Enumerable.Empty<int>();
            this.limitToType = limitToType;
            this.repository = repository;
        }

        /// <summary>
        /// Completes at once with the default value; the adapter is not used.
        /// </summary>
        public async Task<Ownership> Initialize(IAdapter adapter)
        {
            return await Task.FromResult(default(Ownership));
        }

        public IList<Ownership> Search(string filter, Action cancellationCheckpoint = null)
        {
            var ownerships = repository.SearchOwnerships(filter).Where(o => o.Id > 0); // Exclude Nullable Owners.
            cancellationCheckpoint?.Invoke();

            if (limitToIds.Any())
            {
                // ToList materializes the narrowed sequence once, so the two ranking passes below
                // read the same list.
                ownerships = ownerships.Where(o => limitToIds.Contains(o.Id)).ToList();
            }

            if (limitToType != null)
            {
                ownerships = ownerships.Where(o => o.OwnershipTypeId == limitToType).ToList();
            }

            cancellationCheckpoint?.Invoke();

            // prioritize items that start with the
            // filter first, then alphabetical.
            var first = ownerships.Where(o => o.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                                  .OrderByDescending(o => o.Name.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
                                  .ThenBy(o => o.Name.ToLower())
                                  .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();
            // Names not beginning with the filter are ordered with substring matches first (true
            // sorts ahead under OrderByDescending), then alphabetically by lowercased name.
            var second = ownerships.Where(o => !o.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                                   .OrderByDescending(h => h.Name.ToLower().Contains(filterLower))
                                   .ThenBy(h => h.Name.ToLower());

            // Example with filter "ab" and names Zed, Xab, Abc, ab: first gives ab (exact match)
            // then Abc; second gives Xab (contains) then Zed; the result is ab, Abc, Xab, Zed.
            var sorted = first.Concat(second).ToList();

            cancellationCheckpoint?.Invoke();

            return sorted;
        }

        /// <summary>
        /// With a type limit, records are loaded (by id set or all) and counted when their id is
        /// positive and their type matches; without one, counting is left to CountOwnerships with
        /// the possibly empty id set.
        /// </summary>
        public int TotalItemsAvailable()
        {
            return limitToType != null
                ? (limitToIds.Any() ? repository.GetMany(limitToIds) : repository.GetAll()).Count(o => o.Id > 0 && o.OwnershipTypeId == limitToType)
                : repository.CountOwnerships(limitToIds);
        }

        public IList<Ownership> GetDefaultItems()
        {
            // The positive-id test is applied only inside the type branch below, so without a type
            // limit the loaded records are returned as they come.
            var ownerships = limitToIds.Any() ? repository.GetMany(limitToIds) : repository.GetAll();

            if (limitToType != null)
            {
                ownerships = ownerships.Where(o => o.Id > 0 && o.OwnershipTypeId == limitToType).ToList();
            }

            // Records flagged IsDefault come first, the rest follow alphabetically by lowercased
            // name.
            return ownerships.OrderByDescending(o => o.IsDefault)
                          .ThenBy(o => o.Name.ToLower())
                          .ToList();
        }

        public Ownership GetById(int id)
        {
            // A record is returned only when it exists, is in the id set (if one was given) and
            // matches the type limit (if one was given).
            var ownership = repository.Get(id);

            if (ownership == null) return null;
            if (limitToIds.Any() && !limitToIds.Contains(ownership.Id)) return null;
            if (limitToType != null && ownership.OwnershipTypeId != limitToType) return null;

            return ownership;
        }

        /// <summary>
        /// Lookup by this key always yields null.
        /// </summary>
        public Ownership GetByMId(string mId) => null;
    }
}
