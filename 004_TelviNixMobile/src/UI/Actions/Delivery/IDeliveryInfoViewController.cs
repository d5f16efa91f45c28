/*
 * Contract for a delivery screen that receives scanned holder and delivery numbers, shows menus
 * and success or failure notifications, and can await an unknown-tag error; the derived interface
 * adds a scanned truck value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Actions.Delivery
{
    public interface IDeliveryInfoViewController
    {
        void SetHolderFromScan(string holder);
        void SetDeliveryNumberFromScan(string deliveryNumber);
        void ShowNotification(bool success);
        void ShowMenu(string title, List<MenuOption> options);
        Task ShowUnknownTagErrorMessage(bool notify);
    }

    public interface IDeliveryInfoWithTruckViewController : IDeliveryInfoViewController
    {
        void SetTruckFromScan(string truckStr);
    }
}
