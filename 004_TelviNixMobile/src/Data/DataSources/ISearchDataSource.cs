/*
 * Source of items for a search screen: Initialize binds it to an adapter, and items are then
 * queried by filter text, as defaults, by id, or by the string id.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources;

public interface ISearchDataSource<TItem>
    where TItem : class
{
    Task<TItem> Initialize(IAdapter adapter);
    IList<TItem> Search(string filter, Action cancellationCheckpoint = null);
    int TotalItemsAvailable();
    IList<TItem> GetDefaultItems();
    TItem GetById(int id);
    TItem GetByMId(string mId);
}
