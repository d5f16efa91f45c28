/*
 * A valve list screen. The controller pushes the entered valves and reads back the selection, with
 * handlers to add, edit one valve, and delete or cancel a multi-selection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEditValvesAdapter : IActionAdapter
    {
        string Instructions { set; }

        IEnumerable<ValveEntry> EnteredValves { set; }

        IEnumerable<ValveEntry> SelectedValves { get; }

        bool CanAddValve { set; }

        Func<Task> AddValve { set; }

        Func<ValveEntry, Task> EditValve { set; }

        Action OnSelectionChanged { set; }

        bool ShowContextMenu { set; }

        /// <summary>
        /// DeselectAll clears the selection from the controller side, while CancelSelections is the
        /// handler the view invokes.
        /// </summary>
        void DeselectAll();

        Action CancelSelections { set; }

        Func<Task> DeleteSelections { set; }
    }
}
