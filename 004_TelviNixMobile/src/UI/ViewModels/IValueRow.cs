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
    }
}
