/*
 * Declares what an action must supply to produce receipts: the holder, a settable printed date,
 * thermal print jobs built for a given printer language, and a receipt email address. It also has
 * flags for thermal, HTML and email receipts and for a delivery counter, plus a keyed state save
 * that returns a bool.
 */
using System;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions {
	public interface IActionWithReceipt : IAction
	{
		bool SaveStateIfChanged(string key);
        Holder             Holder              { get; }
		DateTime?          PrintedDate         { get; set; }
        PrintJob[]         GetThermalPrinterReceiptPrintJobs(PrinterLanguage language);
        bool               IsThermalReceiptPrintingEnabled { get; }
        bool               SupportsHtmlReceipts            { get; }
        bool               RequiresDeliveryCounter         { get; }
        string             ReceiptEmail      { get; set; }
        bool               IsEmailReceiptEnabled    { get; }
        bool               IsEmailReceiptDisabled   { get; }
    }
}
