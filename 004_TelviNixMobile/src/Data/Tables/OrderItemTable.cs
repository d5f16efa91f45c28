/*
 * Row mapping for OrderItems: an order line for a product code with order and return quantities,
 * comments, delivery volume and unit, and pricing.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("OrderItems")]
    public class OrderItemTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int OrderId { get; set; }
        public int ProductCodeId { get; set; }
        public int OrderItemOwnerFlagId { get; set; }
        public decimal? AccountingLineNumber { get; set; }
        public int OrderQuantity { get; set; }
        public int ReturnQuantity { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// The delivery volume and its unit id are nullable, separate from this required-volume
        /// flag.
        /// </summary>
        public bool IsVolumeRequiredForDelivery { get; set; }
        public decimal? DeliveryVolume { get; set; }
        public int? UnitOfMeasureId { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? TaxRate { get; set; }
        public string Currency { get; set; }
    }
}
