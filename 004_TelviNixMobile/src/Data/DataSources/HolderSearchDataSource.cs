/*
 * Searches holders, optionally limited to a set of ids, and can mix in branch locations that carry
 * a delivery id, converted into Holder objects so one list can show both.
 * includeBranchesForTransfers turns branches on for searching, counting, default listing and MId
 * lookup alike. Search gathers matches through GetMatchingHolders and passes them to
 * SortFilteredResults.
 */
#nullable enable
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources;

public class HolderSearchDataSource : ISearchDataSource<Holder>
{
    private readonly HolderRepository holderRepository;
    private readonly LocationRepository locationRepository;
    private readonly IEnumerable<int> limitToIds;
    private readonly bool includeBranchesForTransfers;

    /// <summary>
    /// Passes an empty id set, meaning no limit.
    /// </summary>
    public HolderSearchDataSource(bool includeBranchesForTransfers)
        : this(Array.Empty<int>(), includeBranchesForTransfers)
    {
    }

    public HolderSearchDataSource(IEnumerable<int> limitToIds, bool includeBranchesForTransfers)
    {
        holderRepository = IoC.Resolve<HolderRepository>();
        locationRepository = IoC.Resolve<LocationRepository>();
        this.limitToIds = limitToIds;
        this.includeBranchesForTransfers = includeBranchesForTransfers;
    }

    public async Task<Holder?> Initialize(IAdapter adapter)
    {
        return await Task.FromResult<Holder?>(null);
    }

    public IList<Holder> Search(string filter, Action? cancellationCheckpoint = null)
    {
        return GetMatchingHolders(filter).SortFilteredResults(filter, cancellationCheckpoint);
    }

    public IEnumerable<Holder> GetMatchingHolders(string input)
    {
        IEnumerable<Holder> matchingHolders = holderRepository.SearchHolders(input, limitToIds);

        // Branches matching by name or delivery id are added after the holders.
        List<Holder> branches = includeBranchesForTransfers ? 
            locationRepository.SearchByNameAndDeliveryId(input).Select(ConvertToHolder).ToList() : new List<Holder>();

        return matchingHolders.Concat(branches);
    }

    /// <summary>
    /// Only MId and Name are set here, taken from the location's DeliveryId and Name; nothing else
    /// is assigned.
    /// </summary>
    private static Holder ConvertToHolder(Location location)
    {
        return new Holder
        {
            MId = location.DeliveryId,
            Name = location.Name
        };
    }

    public int TotalItemsAvailable()
    {
        // Branches are counted only when included, mirroring the branch part of GetDefaultItems.
        int numberOfBranches = includeBranchesForTransfers ? locationRepository.CountLocationsWithDeliveryId() : 0;

        return holderRepository.CountHolders(limitToIds) + numberOfBranches;
    }

    public IList<Holder> GetDefaultItems()
    {
        IEnumerable<Holder> holders = GetDefaultHolders();
        IEnumerable<Holder> branches = includeBranchesForTransfers ?
            locationRepository.GetAllLocationsWithDeliveryId().Select(ConvertToHolder) : 
            Array.Empty<Holder>();

        // Holders and branches are sorted together, so branches interleave with holders by
        // lowercase display name.
        return holders.Concat(branches)
            .OrderBy(h => h.DisplayName.ToLower())
            .ToList();
    }

    public IEnumerable<Holder> GetDefaultHolders()
    {
        // An empty limit means no limit, so every holder is returned.
        return limitToIds.HasItems() ? holderRepository.GetMany(limitToIds) : holderRepository.GetAll();
    }

    public Holder? GetById(int id)
    {
        return holderRepository.Get(id);
    }

    public Holder? GetByMId(string mId)
    {
        // With branches included, a converted branch's MId is its delivery id, so this lookup also
        // searches delivery ids.
        return includeBranchesForTransfers ? holderRepository.GetByHolderStrOrDeliveryId(mId) : holderRepository.GetByHolderStr(mId);
    }
}
