namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Determines what level of precision to provide for Geolocation
    /// </summary>
    public enum LocationPermissionTypes
    {
        /// <summary>
        /// Limited gives a less precise location.
        /// </summary>
        Full = 0,
        Limited = 1
    }
}
