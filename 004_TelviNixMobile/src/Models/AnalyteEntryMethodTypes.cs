namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates valid Analyte Entry Method Types
    /// </summary>
    public enum AnalyteEntryMethodTypes
    {
        /// <summary>
        /// Says whether an analyte value is typed in or picked from a list.
        /// </summary>
        Text = 0,
        DropDown = 1
    }
}
