/*
 * View for collecting a signer's name and a signature, plus the inherited save-or-add-more
 * actions.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IAnalysisSignatureAdapter : ISupportSaveAddMoreAdapter
{
    Input<string> SignersName { set; }
    ISignatureComponentAdapter SignatureComponent { get; }
}
