/*
 * Supplies the parsed customer audit receipt template built from device configuration text, or
 * null when HasValue reports no text; the action argument is not used.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Infrastructure.Printing.ReturnsReceipts.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.CustomerAuditReceipts.TemplateEngine;

public class CustomerAuditReceiptTemplateFactory : IReceiptTemplateFactory<CustomerAuditAction>
{
	private readonly TemplateParser templateParser;
	private readonly DeviceConfig deviceConfig;
	
	public CustomerAuditReceiptTemplateFactory(TemplateParser templateParser, IDeviceConfigManager deviceConfigManager)
	{
		this.templateParser = templateParser;
		// Current is read once here, so this instance keeps using that config object for every
		// template it creates.
		deviceConfig = deviceConfigManager.Current;
	}
	
	public TemplateDocument CreateTemplate(CustomerAuditAction? action = null)
	{
		var templateText = deviceConfig.PrintingCustomerAuditReceiptTemplate;
		return !templateText.HasValue()
			? null
			: templateParser.Parse(templateText);
	}
}
