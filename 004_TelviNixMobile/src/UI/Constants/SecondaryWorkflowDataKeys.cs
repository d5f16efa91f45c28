/*
 * String keys for data shared between secondary workflow steps. The key strings, not the constant
 * names, are what get matched, so renaming a constant leaves behavior as it is, while changing a
 * value separates anything written under the old string from what is read under the new one.
 */
namespace TelviNix.Mobile.UI.Constants
{
    public static class SecondaryWorkflowDataKeys
    {
        public const string AnalysisEntry = "AnalysisEntry";
        /// <summary>
        /// Several keys take an Area_Field form with an underscore that the constant names drop;
        /// copy the value, not the name, when adding a related key.
        /// </summary>
        public const string AssetClassificationLineItem = "AssetClassification_LineItem";
        public const string AssetClassificationOwnerFlag = "AssetClassification_OwnerFlag";
        public const string AssetClassificationProductCode = "AssetClassification_ProductCode";
        public const string AssetClassificationHardGoodProductCode = "AssetClassification_HardGoodProductCode";
        public const string AssetFamily = "AssetFamily";
        public const string AssetSerial = "Asset_Serial";
        public const string AssetTag = "Asset_Tag";
        public const string DeliveryComplaintAsset = "DeliveryComplaint_Asset";
        public const string HardGoodProductCode = "HardGoodProductCode";
        public const string LotLabelReprintReason = "LotLabelReprintReason";
        public const string LotNumber = "LotNumber";
        public const string LotNumberCaptureEnabled = "LotNumberCaptureEnabled";
        public const string LotNumberList = "LotNumberList";
        public const string LotNumberQuantityPairs = "LotNumberQuantityPairs";
        public const string MaterialCodeOptions = "MaterialCodeOptions";
        public const string MaterialCodeQuantities = "MaterialCodeQuantities";
        public const string NotScannedQuantity = "NotScannedQuantity";
        public const string NotScannedVolumes = "NotScannedVolumes";
        public const string NsProductCode = "NsProductCode";
        public const string OrderItemOwnerFlag = "OrderItemOwnerFlag";
        public const string Ownership = "Ownership";
        public const string OwnerHolder = "OwnerHolder";
        public const string Product = "Product";
        public const string ProductCode = "ProductCode";
        public const string ProductEntryResult = "ProductEntryResult";
        public const string ScannedLotNumber = "ScannedLotNumber";
        /// <summary>
        /// These add-new tag and serial keys differ from Asset_Tag and Asset_Serial, so they hold
        /// separate entries.
        /// </summary>
        public const string SecondaryAddNewSerial = "SecondaryAddNew_Serial";
        public const string SecondaryAddNewTag = "SecondaryAddNew_Tag";
        public const string ShipQuantity = "ShipQuantity";
    }
}
