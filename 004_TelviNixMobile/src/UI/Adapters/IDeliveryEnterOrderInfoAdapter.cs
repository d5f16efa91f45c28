/*
 * A modal that exposes only the shared delivery info sub-component.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryEnterOrderInfoAdapter : IModalAdapter
    {
        IDeliveryInfoComponentAdapter DeliveryInfoComponent { get; }
    }
}
