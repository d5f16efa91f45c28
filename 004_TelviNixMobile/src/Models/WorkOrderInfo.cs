namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents basic information for a WorkOrder.
    /// </summary>
    public class WorkOrderInfo
    {
        /// <summary>
        /// Unique identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The actual work order number.
        /// </summary>
        public string WorkOrderNumber { get; set; }

        /// <summary>
        /// Work order priority.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Unique product code identifier.
        /// </summary>
        public int ProductCodeId { get; set; }

        /// <summary>
        /// Product code name.
        /// </summary>
        public string ProductCodeName { get; set; }

        /// <summary>
        /// Product code description.
        /// </summary>
        public string ProductCodeDescription { get; set; }

        /// <summary>
        /// Quantity that has been ordered.
        /// </summary>
        public int OrderedQuantity { get; set; }

        /// <summary>
        /// Quantity that has been filled.
        /// </summary>
        public int FilledQuantity { get; set; }

        /// <summary>
        /// Lot number of the product.
        /// </summary>
        public string LotNumber { get; set; }

        /// <summary>
        /// Planned date that this will be fulfilled.
        /// </summary>
        public string PlannedFulfillmentDate { get; set; }
    }
}
