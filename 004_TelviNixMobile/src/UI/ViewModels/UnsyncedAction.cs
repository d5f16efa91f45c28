/*
 * Simple view models describing an action still waiting to sync, with per-record counts.
 */
namespace TelviNix.Mobile.UI.ViewModels
{
    using System.Collections.Generic;

    public class UnsyncedAction
    {
        public string ActionName { get; set; }

        public int UserId { get; set; }

        public string UserDisplayName { get; set; }

        public string FinishedRelative { get; set; }

        /// <summary>
        /// Created empty by the constructor and has a private setter, so callers add entries
        /// instead of replacing the list.
        /// </summary>
        public List<UnsavedRecordCount> Counts { get; private set; }

        public bool IsDeferred { get; set; }

        public UnsyncedAction()
        {
            Counts = new List<UnsavedRecordCount>();
        }
    }

    public class UnsavedRecordCount
    {
        public string Label { get; set; }

        public string Count { get; set; }
    }
}
