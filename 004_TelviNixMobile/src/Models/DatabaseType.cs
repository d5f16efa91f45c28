namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the valid DatabaseTypes
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// All is for operations that cover both the Reference and the Live databases.
        /// </summary>
        Reference = 0,
        Live = 1,
        All = 2
    }
}
