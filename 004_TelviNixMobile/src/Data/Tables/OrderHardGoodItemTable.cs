/*
 * Row mapping for OrderHardGoodItems: an order line for a hard good product code with quantity,
 * comments, unit of measure text and pricing.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("OrderHardGoodItems")]
    public class OrderHardGoodItemTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int OrderId { get; set; }
        public int HardGoodProductCodeId { get; set; }
        public int OrderItemOwnerFlagId { get; set; }
        public decimal? AccountingLineNumber { get; set; }
        public int OrderQuantity { get; set; }
        public string LineLevelComments { get; set; }
        public string LineLevelUnitOfMeasure { get; set; }
        /// <summary>
        /// Unit price, tax rate and accounting line number are nullable decimals, so a line can
        /// lack pricing.
        /// </summary>
        public decimal? UnitPrice { get; set; }
        public decimal? TaxRate { get; set; }
        public string Currency { get; set; }
    }
}
