/*
 * An action screen that shows its items through the shared asset grid sub-component.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryItemsNotMatchingAdapter : IActionAdapter
    {
        IDeliveryPodAssetGridComponentAdapter AssetGridComponent { get; }
    }
}
