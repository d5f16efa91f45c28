using System;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.ViewModels
{
    /// <summary>
    /// A row that shows an icon in place of a label, and a value computed from the current action.
    /// </summary>
    public class IconValueRow : IValueRow
    {
        public ValueRowIcon Icon { get; set; }

        public Func<IAction, string> Value { get; set; }
    }
}
