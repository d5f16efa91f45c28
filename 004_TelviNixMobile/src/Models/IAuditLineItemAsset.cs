namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Quantities for one asset line in an audit, comparing what was expected with what was found.
    /// </summary>
    public interface IAuditLineItemAsset
    {
        /// <summary>
        /// How many of this Asset are expected to be ON this Asset Entry
        /// </summary>
        int ExpectedQuantity { get; }

        /// <summary>
        /// How many of this are not on this Asset Entry
        /// </summary>
        int MissingQuantity { get; }

        /// <summary>
        /// How many of this were scanned as "Found" (because they were expected)
        /// </summary>
        int FoundQuantity { get; }

        /// <summary>
        /// How many of this are surprise finds, because they were sent to the customer via the server.
        /// </summary>
        int SurpriseFindQuantityFromServer { get; }

        /// <summary>
        /// Whether the row can be picked in the list.
        /// </summary>
        bool IsSelectable { get; }
    }
}
