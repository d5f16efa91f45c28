/*
 * Defines the main delivery asset-entry screen. It exposes an asset grid sub-component and takes
 * asynchronous handlers for scanning, key-in, notes, complaints, photos, payment comments and
 * pausing. Every other member is set-only, so the screen only receives values and callbacks and
 * reports nothing back through this interface.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryEnterAssetsAdapter : IActionAdapter
    {
        IDeliveryPodAssetGridComponentAdapter AssetGridComponent { get; }

        Func<Task> AddLineItem { set; }

        Func<Task> AddNote { set; }

        Func<Task> ViewOrderDetails { set; }

        Func<Task> AddNewAssetShip { set; }

        Func<Task> AddNewAssetReturn { set; }

        Func<Task> ReviewAssets { set; }

        Func<Task> RegisterComplaintFull { set; }

        Func<Task> RegisterComplaintEmpty { set; }

        Func<Task> Scan { set; }

        Func<Task> KeyIn { set; }

        Func<Task> ViewReservedAssets { set; }

        Func<Task> OpenPhotoGallery { set; }

        Func<Task> ViewPaymentCollectionComments { set; }

        Func<Task> PauseDeliveries { set; }

        Action StopDeliveringTransferAssets { set; }

        string LastAddedAssetIdentifier { set; }

        string WarningMessage { set; }

        /// <summary>
        /// Deliver-all-hard-goods and common-carrier each pair a handler with a separate enable
        /// flag, so an action can be wired yet disabled.
        /// </summary>
        Action DeliverAllHardGoods { set; }

        bool EnableDeliverAllHardGoods { set; }

        Action CommonCarrier { set; }

        bool EnableCommonCarrier { set; }

        bool ShowTransferringAssetsAlert { set; }
    }

}
