/*
 * View for signing selected unsigned deliveries, or choosing to sync them without a signature.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IConfirmUnsignedRecordsAdapter : IActionAdapter
{
    string DeliveriesSelectedMessage { set; }
    Input<string> SignersName { set; }
    bool SyncWithoutSigning { get; set; }
    Action<bool> SyncWithoutSigningChanged { set; }
    ISignatureComponentAdapter SignatureComponent { get; }
}
