/*
 * Contract for filling the tags of a template document for a given action.
 */
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

public interface IReceiptTemplatePopulator<in T> where T : IActionWithReceipt
{
	void PopulateTagValues(TemplateDocument document, T action);
}
