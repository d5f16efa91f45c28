/*
 * Builds the payment-notes receipt template by parsing template text from the device
 * configuration, which is read once when the factory is created. When that text is empty or
 * missing, CreateTemplate returns null instead of parsing.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine;

public class PaymentNotesTemplateFactory(TemplateParser templateParser, IDeviceConfigManager deviceConfigManager) : IReceiptTemplateFactory<DeliveryAction>
{
	private TemplateParser templateParser = templateParser;

	private readonly DeviceConfig deviceConfig = deviceConfigManager.Current;

	public TemplateDocument CreateTemplate(DeliveryAction action = null)
	{
		var value = deviceConfig.PrintingPaymentNotesTemplate;
		return !value.HasValue() ? null : this.templateParser.Parse(value);
	}
}
