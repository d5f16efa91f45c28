/*
 * Row mapping for OrderCharges: a charge line under an order id with an optional line number, a
 * code, a description and a non-nullable amount.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("OrderCharges")]
    public class OrderChargesTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int OrderId { get; set; }
        public decimal? LineNumber { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
    }
}
