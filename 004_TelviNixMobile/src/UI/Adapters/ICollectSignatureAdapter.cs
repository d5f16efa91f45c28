/*
 * Modal for capturing a signature; the controller can clear, read or preload the signature data.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectSignatureAdapter : IModalAdapter
{
    /// <summary>
    /// ClearSignaturePad is get-only while Clear is set-only, so the view exposes the pad-clearing
    /// action and the controller supplies its own clear handler.
    /// </summary>
    Action ClearSignaturePad { get; }
    Action Clear { set; }
    Action SignatureEntered { set; }
    Task<SignatureData> GetSignatureData();
    void SetSignatureData(SignatureData signatureData);
    bool IsSignatureEntered { get; }
    string SignersName { set; }
}
