/*
 * Work order confirm view. It toggles the signature controls, takes the signer name input, and
 * exposes signature, summary and asset grid components along with a complete callback.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceWorkOrderConfirmAdapter : IActionAdapter
{
    bool ShowSignatureControls { set; }
    bool ShowSignerNameRequired { set; }
    Input<string> SignersName { set; }
    ISignatureComponentAdapter? SignatureComponent { get; }
    IOrderReviewSummaryComponentAdapter? SummaryComponent { get; }
    IMaintenanceWorkOrderAssetGridComponentAdapter? AssetGridComponent { get; }
    Func<Task>? CompleteOrder { set; }
}
