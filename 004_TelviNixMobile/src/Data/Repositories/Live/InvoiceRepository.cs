/*
 * Hands out invoice numbers from a pool of reserved invoices in the Live database. A caller takes
 * one with GetNextInvoice and then removes it with ConsumeInvoice, because reading alone leaves it
 * in the pool.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
	public class InvoiceRepository : BaseRepository
	{
		public InvoiceRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
		{
		}
		
		public string? GetNextInvoice()
		{
			var reservedInvoicenTable = this.GetFirstItem<ReservedInvoiceTable>();
			return reservedInvoicenTable?.InvoiceStr;
		}

		public void ConsumeInvoice(string invoiceStr)
		{
			var reservedInvoicenTable = this.GetFirstItem<ReservedInvoiceTable>(i => i.InvoiceStr.ToLower() == invoiceStr.ToLower());
			// An invoice that is not found, comparing case-insensitively, is ignored rather than
			// treated as an error.
			if (reservedInvoicenTable == null)
				return;

			this.Delete<ReservedInvoiceTable>(reservedInvoicenTable.Id);
		}

		public IEnumerable<string> GetAll() => GetList<ReservedInvoiceTable>().Select(r => r.InvoiceStr);

		public int CountInvoicesRemaining() => ExecuteScalar<int>("select count(1) from ReservedInvoices");
	}
}
