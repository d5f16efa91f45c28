/*
 * An action screen that exposes only the shared delivery info sub-component.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryInfoAdapter : IActionAdapter
    {
        IDeliveryInfoComponentAdapter DeliveryInfoComponent { get; }
    }
}
