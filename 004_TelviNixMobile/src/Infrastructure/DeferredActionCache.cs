/*
 * Stores ActionState items as JSON files in a "DeferredActionCache" folder. It returns the items
 * for one user and server base URL, ordered by their Started value with the oldest first.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure
{
    public class DeferredActionCache : FileCache<ActionState>
    {
        public DeferredActionCache() : base("DeferredActionCache")
        {
        }

        public IEnumerable<ActionState> GetByUser(int userId, string baseUrl)
            => Load().Where(a => a.UserId == userId && a.ServerConfig.BaseUrl == baseUrl).OrderBy(a => a.Started);
    }
}
