namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the possible ways that an item can be selected/multi-selected from a list.
    /// </summary>
    public enum SelectionMode
    {
        /// <summary>
        /// Sets how many list items can be selected at once.
        /// </summary>
        None = 0,
        AllowSingleSelection = 1,
        AllowMultipleSelection = 2
    }
}
