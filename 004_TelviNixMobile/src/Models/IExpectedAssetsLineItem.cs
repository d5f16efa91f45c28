namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An object that represents a line-item that has multiple parts to Expected Inventory.
    /// </summary>
    public interface IExpectedAssetsLineItem
    {
        /// <summary>
        /// The ProductCode entity for this line-item.
        /// </summary>
        ProductCode ProductCode { get; set; }

        /// <summary>
        /// Sum of the expected from the server, the actual entered during this activity, and the surprise find count from the server.
        /// </summary>
        int ExpectedQuantity { get; }

        /// <summary>
        /// How many of these were expected on the assets.
        /// </summary>
        int ServerQuantity { get; }

        /// <summary>
        /// How many of these assets were entered during this activity
        /// </summary>
        int CurrentActionQuantity { get; }

        /// <summary>
        /// Sum of the server and surprise find surprise finds
        /// </summary>
        int TotalQuantity { get; }

        /// <summary>
        /// True when the entered quantity is enough to finish the line.
        /// </summary>
        bool IsCompleted { get; }
    }
}
