/*
 * View for collecting a customer audit signature and signer's name alongside the audited line
 * items.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICustomerAuditCollectSignatureAdapter : IActionAdapter
{
    Input<string> SignersName { set; }
    bool ShowSignerNameRequired { set; }
    ISignatureComponentAdapter SignatureComponent { get; }
    IEnumerable<AuditLineItem> LineItems { set; }
}
