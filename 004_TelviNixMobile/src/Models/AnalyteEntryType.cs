namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The EntryTypes for the analyte listing screen
    /// </summary>
    public enum AnalyteEntryType
    {
        /// <summary>
        /// Default case. New entry, not editing an existing one
        /// </summary>
        NewEntry = 0,

        /// <summary>
        /// Used when an existing entry is being edited
        /// </summary>
        EditEntry = 1
    }
}
