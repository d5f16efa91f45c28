/*
 * Set-only adapter contract through which a controller pushes the use-state list, a selection
 * callback and the current selection.
 */
using System;
using System.Collections.Generic;

using TelviNix.Mobile.Models;


namespace TelviNix.Mobile.UI.Adapters
{
    public interface ILocateSelectUseStateAdapter : IActionAdapter
    {
        List<UseState> UseStates { set; }
        Action<UseState> UseStateSelected { set; }
        UseState SelectedUseState { set; }
    }
}
