/*
 * Hands out locally reserved invoice strings. GetNextInvoice peeks at one without removing it, and
 * ConsumeInvoice deletes it once used, so a caller must consume a string or it will read the same
 * one again. CountInvoicesRemaining reports how many reserved rows are left.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Data.Repositories
{
    public class InvoiceRepository
    {
        private readonly IDatabaseManager databaseManager;

        public InvoiceRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }
        
        public string GetNextInvoice()
        {
            using (var connection = databaseManager.ConnectionFor<ReservedInvoiceTable>())
            {
                var invoice = connection.Table<ReservedInvoiceTable>().FirstOrDefault();
                // An empty table gives null.
                return invoice?.InvoiceStr;
            }
        }
        
        public void ConsumeInvoice(string invoiceStr)
        {
            using (var connection = databaseManager.ConnectionFor<ReservedInvoiceTable>())
            {
                var invoice = connection.Table<ReservedInvoiceTable>()
                    .FirstOrDefault(i => i.InvoiceStr.ToLower() == invoiceStr.ToLower());
                if (invoice == null) { return; }
                connection.Delete<ReservedInvoiceTable>(invoice.Id);
            }
        }
        
        public static IEnumerable<string> GetAll(IDatabaseManager databaseManager)
        {
            using (var connection = databaseManager.ConnectionFor<ReservedInvoiceTable>())
            {
                // Rows are loaded before the connection closes, so the returned projection is lazy
                // but runs over that in-memory list.
                var rows = connection.Table<ReservedInvoiceTable>().ToList();
                return rows.Select(r => r.InvoiceStr);
            }
        }
        
        public int CountInvoicesRemaining()
        {
            using (var connection = databaseManager.ConnectionFor<ReservedInvoiceTable>())
            {
                return connection.ExecuteScalar<int>("select count(1) from ReservedInvoices");
            }
        }
    }
}
