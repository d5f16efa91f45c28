/*
 * Carries an item's display name and description along with the chosen cancellation reason code
 * and a multi-step flag.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CancelReasonCodeOptions : IControllerOptions
{
    public string ItemDisplayName { get; set; }
    public string ItemDescription { get; set; }
    public OrderCancellationReasonCode ReasonCode { get; set; }
    public bool IsMultiStep { get; set; }
}
