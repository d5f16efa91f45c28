/*
 * Reports overall sync success and whether the live and reference databases synced.
 */
namespace TelviNix.Mobile.UI.Controllers.Models
{
    public class DatabaseSyncResult
    {
        public bool Success { get; set; }

        public bool LiveDbSynced { get; set; }

        public bool ReferenceDbSynced { get; set; }
    }
}
