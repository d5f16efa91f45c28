namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates possible types of quantities for Materials
    /// </summary>
    public enum MaterialQuantityType
    {
        /// <summary>
        /// Each value names one quantity field of a material.
        /// </summary>
        RequestedQuantity = 0,
        DeliveredQuantity = 1,
        UsedQuantity = 2,
        ReturnedQuantity = 3,
        AdditionalQuantity = 4,
        DestroyedQuantity = 5
    }
}
