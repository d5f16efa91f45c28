/*
 * One bulk delivery line in a verified order: accounting line number, pending-order match flag,
 * product code, asset type, billing code, quantity with unit, and tag, serial, lot and delivered
 * product code strings.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes
{
    public class VerifiedOrderBulkDeliveryLineItem
    {
        public decimal AccountingLineNumber { get; set; }

        public bool MatchesPendingOrder { get; set; }

        public ProductCodeReference ProductCode { get; set; }

        public AssetTypeReference AssetType { get; set; }

        public string BillingCode { get; set; }

        public VerifiedOrderBulkQuantity BulkQuantity { get; set; }

        public string Tag { get; set; }

        public string SerialNumber { get; set; }

        public string LotNumber { get; set; }

        public string DeliveredProductCode { get; set; }
    }
}
