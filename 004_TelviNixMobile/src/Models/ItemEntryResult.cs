using System;
using System.Collections.Generic;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Outcome of entering one item: the asset entered, or an error message. Without an explicit
    /// success flag a result is in error when it carries a message.
    /// </summary>
    public class ItemEntryResult
    {
        private readonly bool? success;

        public ItemEntryResult()
        {
        }

        public ItemEntryResult(AssetEntry asset)
        {
            Asset = asset;
        }

        public ItemEntryResult(AssetEntry asset, ServerFlag serverFlag) : this(asset)
        {
            ServerFlag = serverFlag;
        }

        public ItemEntryResult(string errorMessage, bool success)
        {
            ErrorMessage = errorMessage;
            this.success = success;
        }

        public AssetEntry Asset { get; set; }
        public ServerFlag ServerFlag { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Set once the user has been told about the result, so feedback is not given twice.
        /// </summary>
        public bool HasNotified { get; set; }

        /// <summary>
        /// Set when the action itself took care of the entry, so it is not added as a plain asset.
        /// </summary>
        public bool HandledByAction { get; set; }
        public List<CompoundPatternResult> ScannedCompoundResult { get; set; }

        public bool HasError => success.HasValue ? !success.Value : ErrorMessage.HasValue();

        public bool HasNotNotified => !HasNotified;

        /// <summary>
        /// True when the entry is a stored asset rather than one built from what was typed or
        /// scanned.
        /// </summary>
        public bool FoundAsset => Asset?.AssetId > 0;

        public bool IsContainer => Asset is IContainer;

        /// <summary>
        /// An unknown asset built from the entered tag and serial number, carrying the stored
        /// note for them if there is one.
        /// </summary>
        public static ItemEntryResult FromInput(Tag tag, string serialNumber, bool isShip, AssetNoteRepository assetNoteRepository)
        {
            var asset = CreateAssetFromInput(tag, serialNumber, isShip);
            asset.Note = assetNoteRepository?.GetAssetNote(asset);
            return new ItemEntryResult(asset);
        }

        protected static AssetEntry CreateAssetFromInput(Tag tag, string serialNumber, bool isShip)
        {
            return new AssetEntry
            {
                Tag = tag,
                SerialNumber = serialNumber,
                IsShip = isShip,
                EnteredAt = DateTime.Now
            };
        }
    }
}
