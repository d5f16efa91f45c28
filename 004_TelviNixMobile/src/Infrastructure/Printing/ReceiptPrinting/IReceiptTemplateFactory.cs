/*
 * Creates a receipt template document for an action type; the action argument may be omitted.
 */
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

public interface IReceiptTemplateFactory<in T> where T : class, IActionWithReceipt
{
	TemplateDocument CreateTemplate(T? action = null);
}
