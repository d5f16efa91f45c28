/*
 * Carries a lot number and a product code name for this classification step.
 */
namespace TelviNix.Mobile.UI.Controllers.Options;

public class DeliveryNotScannedOrHardGoodClassificationOptions : IControllerOptions
{
    public string LotNumber { get; set; }
    public string ProductCodeName { get; set; }
}
