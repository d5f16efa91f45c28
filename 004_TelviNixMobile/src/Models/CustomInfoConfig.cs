/*
 * Two flags that turn emailing of delivery receipts and customer audit receipts on or off.
 */
namespace TelviNix.Mobile.Models
{
    public class CustomInfoConfig
    {
        public bool IsEmailDeliveryReceiptEnabled { get; set; }

        public bool IsEmailCustomerAuditReceiptEnabled { get; set; }
    }
}
