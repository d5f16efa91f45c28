/*
 * Modal listing unsynced actions, with a sync callback, its enabled state, a warning, and a flag
 * for another user's records.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IUnsyncedRecordsAdapter : IModalAdapter
    {
        IEnumerable<UnsyncedAction> Actions { set; }

        Func<Task> Sync { set; }
        bool SyncEnabled {set; }
        string WarningMessage { set; }
        bool HasRecordsForDifferentUser { set; }
    }
}
