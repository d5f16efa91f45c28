/*
 * An asset line in a verified order: identifiers and codes, whole-number counts delivered,
 * returned and returned without credit, a decimal variable volume, and scanned and not-scanned
 * assets with lots.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes
{
    public class VerifiedOrderLineItem
    {
        /// <summary>
        /// Both asset arrays start empty, so a new item carries no null asset list.
        /// </summary>
        public VerifiedOrderLineItem()
        {
            Assets = new AssetWithLot[0];
            NotScannedAssets = new NotScannedAssetWithLot[0];
        }

        public decimal AccountingLineNumber { get; set; }

        public bool MatchesPendingOrder { get; set; }

        public ProductCodeReference ProductCode { get; set; }

        public AssetTypeReference AssetType { get; set; }

        public string BillingCode { get; set; }

        public int QuantityDelivered { get; set; }

        public int QuantityReturned { get; set; }

        public int NoCreditReturnQuantity { get; set; }

        public decimal VariableVolumeDelivered { get; set; }

        public AssetWithLot[] Assets { get; set; }
	
	    public NotScannedAssetWithLot[] NotScannedAssets { get; set; }
    }
}
