/*
 * Summary of one asset from a finished delivery: tag, serial number, holder, order number, ship
 * flag and UTC completion time. StoredPath is where the file cache keeps the entry.
 */
using System;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models
{
    public class DeliveredAsset : ICachable
    {
        public string TrackNum { get; set; }
        public string SerialNumber { get; set; }
        public DateTime DeliveryCompletedDateUtc { get; set; }
        public string HolderDisplayName { get; set; }
        public string OrderNumber { get; set; }
        public bool IsShip { get; set; }
        public string StoredPath { get; set; }

        /// <summary>
        /// The delivery must not be null, because Finished is read first. A missing holder or order
        /// number becomes the localized Unknown text. StoredPath is not set here.
        /// </summary>
        public static DeliveredAsset CreateFrom(AssetEntry assetEntry, DeliveryAction delivery) => new DeliveredAsset
        {
            DeliveryCompletedDateUtc = delivery.Finished,
            IsShip = assetEntry.IsShip,
            HolderDisplayName = delivery.Holder?.DisplayName ?? LocalizableStrings.Unknown,
            OrderNumber = delivery?.OrderNumber ?? LocalizableStrings.Unknown,
            SerialNumber = assetEntry.SerialNumber,
            TrackNum = assetEntry.TagValueOrDefault()
        };
    }
}
