/*
 * An edit form for a maintenance service item. It holds text fields, an optional resolution code
 * search, a notes input, and a selectable list of entered assets with scan and key-in.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEditMaintenanceServiceItemComponentAdapter
    {
        string Instructions { set; }

        string ServiceItemName { set; }

        string ServiceItemDescription { set; }

        Boolean ShowResolutionCodeSearch { set; }

        ISearchableRowComponentAdapter ResolutionCodeSearch { get; }

        Input<String> ServiceItemNotes { set; }

        String Comments { set; }

        List<IEnteredItem> EnteredItems { set; }

        /// <summary>
        /// AssetSelectionChanged carries no arguments, so its handler reads SelectedItems to see
        /// the current selection.
        /// </summary>
        Action AssetSelectionChanged { set; }

        IEnumerable<IEnteredItem> SelectedItems { get; }

        Func<Task> Scan { set; }

        Func<Task> KeyIn { set; }

        bool ShowContextMenu { set; }

        Action DeleteSelectionsClicked { set; }

        Action CancelSelectionsClicked { set; }
    }
}
