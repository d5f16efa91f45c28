/*
 * Vendor receive asset entry screen: tag, serial number and volume inputs with scan callbacks and
 * show flags, an asset count with a details action, and an add-asset callback with its CanAddAsset
 * flag.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
public interface IVendorReceiveEnterAssetsAdapter : IActionAdapter
    {
        Input<ScannedItem> Tag { set; }
        Func<Task> ScanTag { set; }

        bool ShowSerialNumber { set; }
        Input<string> SerialNumber { set; }
        Func<Task> ScanSerialNumber { set; }
        Action ViewDetails { set; }

        bool CanAddAsset { set; }

        string AssetCount { set; }
        Action AssetCountViewDetails { set; }

        Func<Task> AddAsset { set; }
        /// <summary>
        /// The only member here that can also be read back, so the controller can learn which
        /// inputs hold focus as well as set them.
        /// </summary>
        EnterAssetsInputs FocusedInputs { get; set; }

        bool ShowVolume { set; }
        Input<string> Volume { set; }
        string WarningMessage { set; }

        bool ShowTagRequiredIndicator { set; }
    }
}
