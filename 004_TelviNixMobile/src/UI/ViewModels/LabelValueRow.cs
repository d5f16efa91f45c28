using System;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.ViewModels
{
    /// <summary>
    /// A row that shows a label and a value, both computed from the current action.
    /// </summary>
    public class LabelValueRow : IValueRow
    {
        public Func<IAction, string> Label { get; set; }

        public Func<IAction, string> Value { get; set; }
    }
}
