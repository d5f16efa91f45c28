/*
 * View for entering a customer audit's name, with a warning message.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICustomerAuditEnterNameAdapter : IActionAdapter
{
    Input<string> AuditName { set; }
    string WarningMessage { set; }
}
