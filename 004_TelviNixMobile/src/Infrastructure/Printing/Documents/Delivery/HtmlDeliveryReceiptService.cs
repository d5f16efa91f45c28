/*
 * Supplies the delivery receipt HTML template to the shared delivery HTML document base, taking it
 * from the device configuration read when the service is constructed.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using DeviceConfig = TelviNix.Mobile.Models.DeviceConfig;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    public class HtmlDeliveryReceiptService : BaseDeliveryHtmlDocumentService
    {
        private readonly DeviceConfig deviceConfig;

        public HtmlDeliveryReceiptService(IDeviceConfigManager deviceConfigManager) : base(deviceConfigManager)
        {
            deviceConfig = deviceConfigManager.Current;
        }

        /// <summary>
        /// Evaluated on each access against the stored configuration object.
        /// </summary>
        protected override string DocumentTemplate => deviceConfig.HtmlPrintingDeliveryReceiptTemplate;
    }
}
