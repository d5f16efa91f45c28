/*
 * Two flags for order entry: whether returns are shown, and whether entry is asset based on the
 * device.
 */
namespace TelviNix.Mobile.UI.Controllers.Options;

public class CreateOrderEntryOptions : IControllerOptions
{
    public bool ShowReturns { get; set; }
    public bool IsOrderEntryAssetBasedOnDevice { get; set; }
}
