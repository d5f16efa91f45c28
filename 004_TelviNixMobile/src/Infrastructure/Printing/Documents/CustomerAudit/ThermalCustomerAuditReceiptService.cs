/*
 * Prints customer audit receipts on a thermal printer. It builds a template document from the
 * device config's customer audit receipt template and leaves population to the base class, using
 * the audit populator.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.CustomerAudit
{
    public class ThermalCustomerAuditReceiptService : BaseThermalDocumentService<CustomerAuditAction>
    {
        readonly DeviceConfig deviceConfig;
        readonly StandardTemplateDocumentFactory templateDocumentFactory;

        public ThermalCustomerAuditReceiptService(StandardTemplateDocumentFactory templateDocumentFactory,
            IDeviceConfigManager deviceConfigManager,
            CustomerAuditReceiptTemplateDocumentPopulator populator) : base(populator)
        {
            this.templateDocumentFactory = templateDocumentFactory;
            // The config object current at construction is kept and used for every later document.
            deviceConfig = deviceConfigManager.Current;
        }

        protected override TemplateDocument CreateTemplateDocument(CustomerAuditAction action)
        {
            return templateDocumentFactory.CreateTemplateDocument(deviceConfig.PrintingCustomerAuditReceiptTemplate);
        }
    }
}
