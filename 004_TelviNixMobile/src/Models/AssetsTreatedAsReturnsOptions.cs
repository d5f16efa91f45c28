namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents the available options for how to treat assets when doing an asset pickup.
    /// </summary>
    public enum AssetsTreatedAsReturnsOptions
    {
        /// <summary>
        /// Assets that are logged on the customer's account are considered to be returns.
        /// </summary>
        AssetsWithCustomer = 0,

        /// <summary>
        /// Assets that are not on the truck are considered to be returns.
        /// </summary>
        AssetsNotOnTruck = 1
    }
}
