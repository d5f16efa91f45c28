namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates valid data that can be displayed on the order detail page.
    /// </summary>
    public enum OrderDetailDisplayItems
    {
        /// <summary>
        /// Items that can be shown on the order detail page.
        /// </summary>
        LineItems = 0,
        ShipToAddress = 1,
        ShipToPhone = 2,
        DeliveryWindow = 3
    }
}
