/*
 * Carries the inputs for adding a secondary asset: the asset, its product code and the other
 * assets on the same action. Returns a read-only result that pairs the asset with its ownership
 * and owner holder.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models
{
    public class SecondaryAddNewRequest
    {
        public AssetEntry Asset { get; set; }
        public ProductCode ProductCode { get; set; }
        public List<AssetEntry> OtherAssetsOnAction { get; set; }
    }

    public class SecondaryAddNewResult
    {
        public AssetEntry Asset { get; }
        public Ownership Ownership { get; }
        public Holder OwnerHolder { get; }

        public SecondaryAddNewResult(AssetEntry asset, Ownership ownership, Holder ownerHolder)
        {
            Asset = asset;
            Ownership = ownership;
            OwnerHolder = ownerHolder;
        }
    }
}
