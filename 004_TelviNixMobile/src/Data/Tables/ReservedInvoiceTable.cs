/*
 * Row mapping for reserved invoice strings, with the table name exposed as a constant that the
 * attribute and other code share.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table(TableName)]
    public class ReservedInvoiceTable
    {
        public const string TableName = "ReservedInvoices";

        [PrimaryKey]
        public int Id { get; set; }
        public string InvoiceStr { get; set; }
    }
}
