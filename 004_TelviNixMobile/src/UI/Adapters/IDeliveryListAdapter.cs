/*
 * A delivery list screen that runs in ship or return scan mode. It has set-only handlers for
 * scanning, key-in, review, adding products or assets, and the photo gallery.
 */
using System;
using TelviNix.Mobile.Enums;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryListAdapter: IActionAdapter
    {
        Func<Task> Scan { set; }

        Func<Task> KeyIn { set; }

        Func<Task> ReviewAssets { set; }

        Action Ship { set; }

        Action Return { set; }

        string LastAddedAssetIdentifier { set; }

        ShipReturnMode CurrentScanMode { set; }

        Func<Task> AddProduct { set; }

        Func<Task> AddNewAssetShip { set; }

        Func<Task> AddNewAssetReturn { set; }

        Func<Task> OpenPhotoGallery { set; }

        /// <summary>
        /// The ship total is decimal while the return total is int, so only shipped quantities can
        /// be fractional here.
        /// </summary>
        decimal TotalShipQuantity { set; }

        int TotalReturnQuantity { set; }

        bool ShowHardwareScanViews { set; }

        string WarningMessage { set; }
    }
}
