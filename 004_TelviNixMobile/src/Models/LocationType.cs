namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates possible location types that can appear in MOBILE.
    /// </summary>
    public enum LocationType
    {
        /// <summary>
        /// Kind of location.
        /// </summary>
        Branch = 0,
        Reseller = 1,
        Supplier = 2,
        Truck = 3,
        Sales = 4
    }
}
