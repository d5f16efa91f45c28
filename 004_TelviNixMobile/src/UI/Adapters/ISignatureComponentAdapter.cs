/*
 * Signature capture component; OnSignatureAdded may be null and receives the signature as a byte
 * array.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISignatureComponentAdapter
{
    bool CanSign { set; }
    SignatureData SignatureData { set; }
    string PromptText { set; }
    string SignersName { set; }
    Action<byte[]>? OnSignatureAdded { get; set; }
}
