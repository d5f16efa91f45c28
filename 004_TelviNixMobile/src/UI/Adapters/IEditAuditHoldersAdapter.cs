/*
 * Setter-only view surface for editing an audit's holders. The controller supplies the holder list
 * and the add, row-click, cancel and delete callbacks, and can clear all row selections.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEditAuditHoldersAdapter : IActionAdapter
    {
        IEnumerable<Holder> AuditHolders { set; }
        Func<Task> AddHolder { set; }
        Action<Holder, ISelectable> OnRowClick { set; }
        void DeselectAll();
        Action CancelSelections { set; }
        Func<Task> DeleteSelections { set; }
        bool ShowContextMenu { set; }
        string Instructions { set; }
    }
}
