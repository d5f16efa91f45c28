/*
 * Maps ReservedInvoices rows of an id and an invoice string. TableName is public so the attribute
 * and other code can share one spelling.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live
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
