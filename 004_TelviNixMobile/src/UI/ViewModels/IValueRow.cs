using System;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.ViewModels
{
    public interface IValueRow
    {
        /// <summary>
        /// Computes the displayed text from the current action each time it is read.
        /// </summary>
        Func<IAction, string> Value { get; }

        /// <summary>
        /// A row is shown only when it has a value for the action; blank text counts as none.
        /// </summary>
        bool HasValueFor(IAction action) => !string.IsNullOrWhiteSpace(Value?.Invoke(action));
    }
}
