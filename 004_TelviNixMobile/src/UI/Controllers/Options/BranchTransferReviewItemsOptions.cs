/*
 * Carries a single order number string for the screen that receives these options.
 */
namespace TelviNix.Mobile.UI.Controllers.Options;

public class BranchTransferReviewItemsOptions : IControllerOptions
{
    public string OrderNumber { get; set; }
}
