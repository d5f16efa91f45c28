/*
 * Setter-only surface through which a controller drives a delivery receipt screen. It pushes
 * labels, email fields, visibility and enabled flags, and callbacks such as the print handler and
 * the printing-allowed check. It can also ask the view to load its HTML template, alongside an
 * OnHtmlTemplateLoaded callback.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryReceiptAdapter : IActionAdapter
    {
        Input<string> AdditionalEmailAddress { set; }
        bool ShowAdditionalEmailAddress { set; }
        string DefaultEmailAddress { set; }
        bool ShowDefaultEmailAddress { set; }
        int AdditionalEmailMaxLength { set; }
        string WarningMessage { set; }
        string Instructions { set; }
        Func<Task> PrintDeliveryReceipt { set; }
        bool ShowPrintingControls { set; }
        bool ShowWebViewPrinting { set; }
        bool ShowEmailControls { set; }
        bool IsPrintButtonEnabled { set; }
        Func<bool> IsPrintingAllowed { set; }
        string PrintHtmlTemplateLabel { set; }
        Action OnHtmlTemplateLoaded { set; }
        string DefaultEmailReceiptLabel { set; }
        string AdditionalEmailAddressLabel { set; }
        void LoadHtmlTemplate();
    }
}
