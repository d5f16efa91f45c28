/*
 * A fill-with-work-order asset screen that exposes only the expected assets component.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IFillWithWorkOrderEnterAssetsAdapter : IActionAdapter
    {
        IEnterExpectedAssetsComponentAdapter EnterExpectedAssetsComponent { get; }
    }
}
