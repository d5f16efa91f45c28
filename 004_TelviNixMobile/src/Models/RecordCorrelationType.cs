namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates how the records should be correlate when possible.
    /// </summary>
    public enum RecordCorrelationType
    {
        /// <summary>
        /// None leaves records uncorrelated.
        /// </summary>
        None = 0,
        MaintenanceGroup = 1,
    }
}
