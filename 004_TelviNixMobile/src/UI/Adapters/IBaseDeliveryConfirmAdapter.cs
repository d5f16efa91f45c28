/*
 * Base view for confirming a delivery, with optional signature controls and a sign-later choice.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseDeliveryConfirmAdapter : IActionAdapter
{
    bool ShowSignatureControls { set; }
    bool ShowSignerNameRequired { set; }
    Input<string> SignersName { set; }
    bool ShowSignLater { set; }
    bool SignLater { set; }
    /// <summary>
    /// Receives the new sign-later value and returns a Task that the view can await.
    /// </summary>
    Func<bool, Task> SignLaterChanged { set; }
    ISignatureComponentAdapter SignatureComponent { get; }
}
