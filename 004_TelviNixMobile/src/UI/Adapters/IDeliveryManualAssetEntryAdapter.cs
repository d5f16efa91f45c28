/*
 * A modal for typing an asset identifier by hand. It shows the ship and return counts and the last
 * added asset, and hands the add request to the controller with the chosen ship or return mode.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryManualAssetEntryAdapter : IModalAdapter
    {
        string ShipCount { set; }

        string ReturnCount { set; }

        string LastAddedAssetInfo { set; }

        ShipReturnMode LastAddedAssetEntryMode { set; }

        bool CanShowAssetDetails { set; }

        bool EnableButtons { set; }

        /// <summary>
        /// This is the only readable member. Neither AssetIdentifierChanged nor ManuallyAddAsset
        /// carries the text, so handlers must read the typed identifier from here.
        /// </summary>
        string ManuallyEnteredAssetIdentifier { get; set; }

        string ManuallyEnteredAssetIdentifierPlaceholder { set; }

        bool IsInTagMode { set; }

        KeyboardMode SetKeyboardMode { set; }

        int EntryMaxLength { set; }

        Func<ShipReturnMode, Task> ManuallyAddAsset { set; }

        Action ToggleEntryType { set; }

        Action AssetIdentifierChanged { set; }

        void FocusEntryField();
    }
}
