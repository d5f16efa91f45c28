/*
 * Calls a maintenance info screen uses to apply scanned holder, work order, truck and trip values,
 * and to show notifications, menus and unknown-tag errors. Only the holder and error message calls
 * are asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IMaintenanceInfoController
    {
        Task SetHolderFromScan(string holder);
        void SetMaintenanceWorkOrderNumberFromScan(string workOrderNumber);
        void ShowNotification(bool success);
        void ShowMenu(string title, List<MenuOption> options);
        Task ShowUnknownTagErrorMessage(string message);
        void SetTruckFromScan(string truckStr);
        void SetTripFromScan(string scannedTripNumber);
    }
}
