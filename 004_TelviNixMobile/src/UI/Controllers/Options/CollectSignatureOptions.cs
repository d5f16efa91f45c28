/*
 * Carries a signer's name, the signature data and an optional form field id for the signature.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectSignatureOptions : IControllerOptions
{
    public string SignersName { get; set; }
    public SignatureData SignatureData { get; set; }
    public int? SignatureFormFieldId { get; set; }
}
