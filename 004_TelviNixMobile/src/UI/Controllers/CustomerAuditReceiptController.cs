/*
 * Supplies the customer-audit specifics of receipt handling: a configuration flag decides whether
 * emailing is on, the stored record for the action's holder gives the default address, and
 * CustomerAuditReceiptService builds the receipt itself as a non-duplicate.
 */
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.CustomerAuditReceipts;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CustomerAuditReceiptController : ReceiptController
    {
        public CustomerAuditReceiptController(IDeliveryReceiptAdapter adapter) : base(adapter) { }

        internal override bool IsEmailReceiptEnabled() => CustomInfoConfig.IsEmailCustomerAuditReceiptEnabled;

        /// <summary>
        /// The result is null when no stored record matches the holder.
        /// </summary>
        internal override string GetDefaultEmailAddress() => holderRepository.GetByExample(Action.Holder)?.CustomerAuditReceiptEmailAddress;

        internal override Receipt CreateReceipt(IPrintableAction action)
        {
            var generator = new CustomerAuditReceiptService();
            return generator.CreateReceipt(action as CustomerAuditAction, isDuplicate: false);
        }
    }
}
