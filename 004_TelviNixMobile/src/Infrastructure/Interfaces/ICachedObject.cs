/*
 * Contract for a cache of reference-type items that can be stored, loaded, deleted by path or all
 * at once, and queried with an optional predicate; invalid entries are loaded separately as
 * InvalidItem.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public interface ICachedObject<T> where T : class
    {
        void Store(T item);
        IEnumerable<T> Load();
        IEnumerable<InvalidItem> LoadInvalidItems();
        void Delete(string path);
        void DeleteAll();
        bool Any(System.Func<T, bool> predicate = null);
        bool HasInvalidItems();
    }
}
