/*
 * Callbacks a delivery-info screen exposes so scan handling can push a scanned holder or order
 * number into it, and can show a notification, a menu or an unknown-tag error. The trip and truck
 * variants each add one more scan setter.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Actions.Delivery
{
    public interface IDeliveryInfoController
    {
        /// <summary>
        /// Unlike the order, trip and truck setters, this returns a Task. Await it before using
        /// anything that depends on the holder.
        /// </summary>
        Task SetHolderFromScan(string holder);

        void SetOrderNumberFromScan(string orderNumber);

        void ShowNotification(bool success);

        void ShowMenu(string title, List<MenuOption> options);

        Task ShowUnknownTagErrorMessage(string message);
    }

    public interface IDeliveryInfoWithTripController : IDeliveryInfoController
    {
        void SetTripFromScan(string scannedTripNumber);
    }

    public interface IDeliveryInfoWithTruckController : IDeliveryInfoController
    {
        void SetTruckFromScan(string truckStr);
    }
}
