/*
 * Carries complaint details: an action id, a holder and the available entered items, which start
 * as an empty list.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class DeliveryComplaintOptions : IControllerOptions
{
    public DeliveryComplaintOptions()
    {
        // Started is get-only, so it keeps the UTC time of construction and cannot be reassigned.
        Started = DateTime.UtcNow;
    }

    public int MobileActionId { get; set; }
    public bool AllowNsAssetsEntry { get; set; }
    public Holder Holder { get; set; }
    public List<IEnteredItem> AvailableAssets { get; set; } = [];
    public DateTime Started { get; }
}
