/*
 * Email receipt view. Logic sets the default, additional and mandatory addresses, the labels, the
 * visibility flags and a warning, and reads back the address the receipt should be sent to.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPublishEmailReceiptAdapter : IActionAdapter
{
    Input<string>? AdditionalEmailAddress { set; }
    bool ShowAdditionalEmailAddress { set; }
    string? DefaultEmailAddress { set; }
    /// <summary>
    /// This is the only readable member declared here, and it lets logic ask the view which address
    /// was chosen.
    /// </summary>
    string? EmailAddressSendReceiptTo { get; }
    bool ShowDefaultEmailAddress { set; }
    int AdditionalEmailMaxLength { set; }
    string? WarningMessage { set; }
    bool ShowEmailControls { set; }
    string? MandatoryReceiptEmailAddress { set; }
    string? DefaultEmailReceiptLabel { set; }
    string? AdditionalEmailAddressLabel { set; }
}
