/*
 * Offers the departments under one parent holder, plus Holder.AllDepartmentsHolder and, when
 * asked, the parent itself. Search and GetDefaultItems fetch departments from the repository by
 * the parent's TId. Both then call Head with the parent, if it is included, and afterwards with
 * Holder.AllDepartmentsHolder.
 */
#nullable enable
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources;

public class DepartmentsSearchDataSource : ISearchDataSource<Holder>
{
    private readonly Holder parentHolder;
    private readonly bool includeParentHolder;
    private readonly HolderRepository holderRepository;

    public DepartmentsSearchDataSource(Holder parentHolder, bool includeParentHolder)
    {
        this.parentHolder = parentHolder;
        this.includeParentHolder = includeParentHolder;
        holderRepository = IoC.Resolve<HolderRepository>();
    }

    public async Task<Holder?> Initialize(IAdapter adapter)
    {
        return await Task.FromResult<Holder?>(null);
    }

    public IList<Holder> Search(string filter, Action? cancellationCheckpoint = null)
    {
        // Sorting for the filter is left to SortFilteredResults, which also receives the
        // checkpoint.
        List<Holder> results = holderRepository.SearchDepartmentsOf(filter, parentHolder.TId)
            .SortFilteredResults(filter, cancellationCheckpoint);

        if (includeParentHolder)
        {
            results.Head(parentHolder);
        }

        results.Head(Holder.AllDepartmentsHolder);

        return results;
    }

    public int TotalItemsAvailable()
    {
        // Counts the extra entries passed to Head: one for AllDepartmentsHolder, or two when the
        // parent is included. Five departments with the parent included give 7.
        int numParentHolderPresent = includeParentHolder ? 2 : 1;
        int numberOfDepartments = holderRepository.CountDepartmentsOf(parentHolder.TId);

        return numberOfDepartments + numParentHolderPresent;
    }

    public IList<Holder> GetDefaultItems()
    {
        // An empty filter asks for all departments of the parent, sorted by lowercase display
        // name.
        List<Holder> results = holderRepository.SearchDepartmentsOf(string.Empty, parentHolder.TId)
            .OrderBy(h => h.DisplayName.ToLower())
            .ToList();
        
        if (includeParentHolder)
        {
            results.Head(parentHolder);
        }

        results.Head(Holder.AllDepartmentsHolder);

        return results;
    }

    public Holder? GetById(int id)
    {
        return holderRepository.Get(id);
    }

    public Holder? GetByMId(string mId)
    {
        return holderRepository.GetByHolderStr(mId);
    }
}
