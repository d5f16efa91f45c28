namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the valid options for when the device or printer are set to collect expiration dates when performing fills.
    /// </summary>
    public enum FillExpirationDateCollection
    {
        /// <summary>
        /// Manual means the user enters the expiration date during a fill.
        /// </summary>
        Disabled = 0,
        Manual = 1
    }
}
