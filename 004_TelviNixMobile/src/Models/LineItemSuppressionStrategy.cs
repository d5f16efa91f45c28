namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the various Strategies to use when maintaining the quantity of DNS quantities already fulfilled.
    /// </summary>
    public enum LineItemSuppressionStrategy
    {
        /// <summary>
        /// Says when a line item with zero counts is left off.
        /// </summary>
        None = 0,
        SuppressLineItemIfShipAndReturnCountIsZero = 1,
        SuppressLineItemIfShipCountIsZero = 2
    }
}
