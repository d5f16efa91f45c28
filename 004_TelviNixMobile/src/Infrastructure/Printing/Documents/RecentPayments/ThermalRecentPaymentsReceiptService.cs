/*
 * Supplies the thermal recent-payments receipt to the base document service, which runs the
 * populator passed to the constructor. The document is parsed by the standard factory from the
 * thermal template in the device configuration captured at construction.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.RecentPayments
{
    public class ThermalRecentPaymentsReceiptService : BaseThermalDocumentService<RecentPaymentsAction>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly StandardTemplateDocumentFactory templateDocumentFactory;

        public ThermalRecentPaymentsReceiptService(StandardTemplateDocumentFactory templateDocumentFactory,
            IDeviceConfigManager deviceConfigManager,
            RecentPaymentsTemplateDocumentPopulator populator)
            : base(populator)
        {
            this.templateDocumentFactory = templateDocumentFactory;
            deviceConfig = deviceConfigManager.Current;
        }

        /// <summary>
        /// The action is not used here, because the template depends only on the device
        /// configuration.
        /// </summary>
        protected override TemplateDocument CreateTemplateDocument(RecentPaymentsAction action)
        {
            return templateDocumentFactory
                .CreateTemplateDocument(deviceConfig.PrintingRecentPaymentsTemplate);
        }
    }
}
