/*
 * Produces the parsed recent-payments receipt template from the device configuration's template
 * text. It returns null when that text has no value, so callers must handle a missing template.
 * Otherwise the text is handed to the injected TemplateParser.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.ReceiptFont;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.RecentPaymentsReceipts.TemplateEngine
{
    public class RecentPaymentsReceiptTemplateFactory : IReceiptTemplateFactory<RecentPaymentsAction>
    {
        private readonly DeviceConfig deviceConfig;
        private TemplateParser templateParser;

        public RecentPaymentsReceiptTemplateFactory(
            TemplateParser templateParser,
            IDeviceConfigManager deviceConfigManager)
        {
            this.templateParser = templateParser;
            // Current is read once here, and CreateTemplate uses this captured configuration.
            deviceConfig = deviceConfigManager.Current;
        }
        
        public TemplateDocument CreateTemplate(RecentPaymentsAction action = null)
        {
            var template = deviceConfig.PrintingRecentPaymentsTemplate;
            if (!template.HasValue())
            {
                return null;
            }

            return templateParser.Parse(template);
        }
    }
}
