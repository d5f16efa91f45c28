/*
 * Row mapping for OrderItemOwnerFlags, each with an accounting code, a display code, a description
 * and an IsDefault flag.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("OrderItemOwnerFlags")]
    public class OrderItemOwnerFlagTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string AccountingCode { get; set; }
        public string DisplayCode { get; set; }
        public string Description { get; set; }
        public bool IsDefault { get; set; }
    }
}
