/*
 * Builds the customer audit receipt template from the device configuration. CreateTemplate reads
 * the HTML stored in the device config and hands it to TemplateParser. When the config holds no
 * template text, it returns null without parsing, so callers must handle a missing template.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;

namespace TelviNix.Mobile.Infrastructure.Printing.CustomerAuditReceipts.TemplateEngine
{
    public class CustomerAuditTemplateFactory
    {
        private readonly TemplateParser templateParser;
        private readonly ConfigRepository configRepository;

        public CustomerAuditTemplateFactory(TemplateParser templateParser, ConfigRepository configRepository)
        {
            this.templateParser = templateParser;
            this.configRepository = configRepository;

        }

        public TemplateDocument CreateTemplate()
        {
            var html = configRepository.GetDeviceConfig().PrintingCustomerAuditReceiptTemplate;

            if (!html.HasValue())
            {
                return null;
            }

            return templateParser.Parse(html);
        }
    }
}
