/*
 * Searches a fixed list of selectable items passed in through SearchOptions, with no repository
 * behind it. Initialize returns the preselected item from the same options. Search ranks the
 * matches into a name-prefix group followed by the other matches.
 */
#nullable enable
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Data.DataSources;

public class CustomListDataSource : ISearchDataSource<ISelectableItem>
{
    private readonly List<ISelectableItem> items;
    private readonly ISelectableItem? selectedItem;

    public CustomListDataSource(SearchOptions searchOptions)
    {
        items = searchOptions.Items;
        selectedItem = searchOptions.SelectedItem;
    }

    /// <summary>
    /// The adapter is not used, and the result may be null.
    /// </summary>
    public async Task<ISelectableItem?> Initialize(IAdapter adapter)
    {
        return await Task.FromResult(selectedItem);
    }

    public IList<ISelectableItem> Search(string filter, Action? cancellationCheckpoint = null)
    {
        // Kept as a list because both ranking passes below enumerate it.
        List<ISelectableItem> matchingResults = items
            .Where(i => i.ItemDisplayName.ContainsIgnoreCase(filter) || i.ItemDescription.HasValue() && i.ItemDescription!.ContainsIgnoreCase(filter))
            .ToList();

        cancellationCheckpoint?.Invoke();

        // An exact name match comes first, since descending order on a bool puts true first; the
        // rest follow alphabetically by lowercase name, so for filter "ab", "Ab" precedes
        // "Abacus".
        List<ISelectableItem> orderedTopResults = matchingResults
            .Where(i => i.ItemDisplayName.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(i => i.ItemDisplayName.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
            .ThenBy(i => i.ItemDisplayName.ToLower())
            .ToList();

        cancellationCheckpoint?.Invoke();

        string filterLower = filter.ToLower();
        // The other matches sort by name containing the filter, then description starting with it,
        // then description containing it. A null description gives a null key, which sorts after
        // false here. This query stays lazy until the Concat below.
        IOrderedEnumerable<ISelectableItem> orderedBottomResults = matchingResults
            .Where(i => !i.ItemDisplayName.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(i => i.ItemDisplayName.ToLower().Contains(filterLower))
            .ThenByDescending(i => i.ItemDescription?.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .ThenByDescending(i => i.ItemDescription?.ToLower().Contains(filterLower))
            .ThenBy(i => i.ItemDisplayName.ToLower());

        List<ISelectableItem> finalResults = orderedTopResults.Concat(orderedBottomResults).ToList();

        cancellationCheckpoint?.Invoke();

        return finalResults;
    }

    public int TotalItemsAvailable()
    {
        return items.Count;
    }

    public IList<ISelectableItem> GetDefaultItems()
    {
        return items;
    }

    public ISelectableItem? GetById(int id)
    {
        // Returns null when no id matches; with duplicate ids, the first one wins.
        return items.FirstOrDefault(i => i.ItemId == id);
    }

    public ISelectableItem? GetByMId(string mId)
    {
        throw new NotSupportedException();
    }
}
