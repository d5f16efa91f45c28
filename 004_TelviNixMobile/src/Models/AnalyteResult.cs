namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Has the analyte passed or failed?
    /// </summary>
    public enum AnalyteResult
    {
        /// <summary>
        /// Untested is a separate value from Fail, so code that checks for Fail treats an untested
        /// analyte as not failed.
        /// </summary>
        Pass = 0,
        Fail = 1,
        Untested = 2
    }
}
