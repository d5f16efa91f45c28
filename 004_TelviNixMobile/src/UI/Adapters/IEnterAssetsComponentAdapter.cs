/*
 * A reusable asset list for asset entry screens. Unlike most adapters here, EnteredItems can be
 * both read and written, so the controller can read the list back. It shows a count, an optional
 * header and directions, and either a toolbar or a contextual menu.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using static TelviNix.Mobile.UI.Controllers.EnterAssetsComponentController;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterAssetsComponentAdapter
    {
        List<IEnteredItem> EnteredItems { get; set; }

        IEnumerable<IEnteredItem> SelectedItems { get; }

        void DeselectAllAssets();

        string AssetCount { set; }

        bool ShowTableHeader { set; }

        bool ShowDirections { set; }

        void ShowContextualMenu();

        void ShowToolbar();

        EnteredItemFormatter EnteredItemFormatter { set; }

        Func<Task> Scan { set; }

        Func<Task> KeyIn { set; }

        Action AssetSelected { set; }

        Func<Task> DeleteSelected { set; }

        Action CancelEdit { set; }

        /// <summary>
        /// A menu action's signature takes an action adapter and a controller, and both are passed
        /// in alongside it here, so the action can be written without capturing them.
        /// </summary>
        void AddMenuItem(string menuItemTitle, Func<IActionAdapter, EnterAssetsComponentController, Task> menuItemAction, IActionAdapter adapter, EnterAssetsComponentController controller);

        bool AllowManualEntry { set; }
    }
}
