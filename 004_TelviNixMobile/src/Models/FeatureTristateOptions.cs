namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the valid tristate options to use when filtering results.
    /// </summary>
    public enum FeatureTristateOptions
    {
        /// <summary>
        /// No explicit values are set, so Hidden is 0, Optional is 1 and Required is 2, in the
        /// order listed.
        /// </summary>
        Hidden,
        Optional,
        Required
    }
}
