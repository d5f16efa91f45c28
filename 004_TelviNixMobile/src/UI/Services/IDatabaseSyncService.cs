/*
 * Runs a database sync asynchronously for an adapter with given options.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Services
{
    public interface IDatabaseSyncService
    {
        Task Sync(IAdapter adapter, DatabaseSyncOptions options);
    }
}
