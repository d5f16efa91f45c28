/*
 * A signature screen. The controller toggles the cash confirmation, signer-name requirement,
 * sign-later option and signature controls, and the view reports checkbox changes through bool
 * callbacks.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliverySignatureAdapter : IActionAdapter
    {
        bool ShowCashReceivedConfirmation { set; }

        Action<bool> CashReceivedChanged { set; }

        bool ShowSignerNameRequired { set; }

        Input<string> SignersName { set; }

        bool ShowSignLater { set; }

        bool ShowSignatureControls { set; }
        
        bool SignLater { set; }

        Action<bool> SignLaterChanged { set; }

        ISignatureComponentAdapter SignatureComponent { get; } 
    }
}
