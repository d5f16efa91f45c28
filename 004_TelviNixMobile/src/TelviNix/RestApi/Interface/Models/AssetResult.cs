using System;
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Assets found by a query, a page at a time.
    /// </summary>
    public class AssetQueryResult : QueryResult<AssetResult>
    {
    }

    /// <summary>
    /// An asset as the server knows it. Values the server may leave out are nullable.
    /// </summary>
    public class AssetResult
    {
        public int? TId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public int? Status { get; set; }
        public int? UseStateTId { get; set; }
        public string UseState { get; set; }
        public bool? HasNeverBeenFilled { get; set; }
        public bool? IsContainer { get; set; }
        public int? ContainerTId { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public AssetTypeReference AssetType { get; set; }
        public AssetCategoryReference AssetCategory { get; set; }
        public AssetGroupReference AssetGroup { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public OwnershipReference Ownership { get; set; }
        public int? OwnerHolderId { get; set; }
        public string OwnerHolderStr { get; set; }
        public string OwnerHolderName { get; set; }
        public OrderItemOwnerFlagReference OrderItemOwnerFlag { get; set; }
        public string ReservedForOrderNumber { get; set; }
        public string LotNumber { get; set; }
        public AssetVolumeReference Volume { get; set; }
        public AssetLocationReference Location { get; set; }
        public CustomerReference Customer { get; set; }
        public List<AssetNote> Notes { get; set; }
        public List<AssetResultAlert> Alerts { get; set; }
        public List<AssetResult> PackedAssets { get; set; }
        public List<int> MissingPropertyFieldIds { get; set; }
        public List<CustomAssetPropertyResponse> CustomAssetProperties { get; set; }
        public AssetResultChildItems ChildItems { get; set; }
        public AssetResultParentContainer ParentContainerAsset { get; set; }

        /// <summary>
        /// A message about the asset; when discretionary the user may go on anyway.
        /// </summary>
        public string Message { get; set; }
        public bool? IsMessageDiscretionary { get; set; }
    }

    public class AssetNote
    {
        public string Text { get; set; }
    }

    public class AssetResultAlert
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public string AlertText { get; set; }
    }

    /// <summary>
    /// What a container holds.
    /// </summary>
    public class AssetResultChildItems
    {
        public List<AssetResult> Assets { get; set; }
        public List<AssetResultChildItemWithQuantity> NotScannedAssets { get; set; }
        public List<AssetResultChildHardGood> HardGoods { get; set; }
    }

    public class AssetResultChildItemWithQuantity
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public int Quantity { get; set; }
    }

    public class AssetResultChildHardGood
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// The container an asset is in.
    /// </summary>
    public class AssetResultParentContainer
    {
        public int TId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
    }

    /// <summary>
    /// One custom property of an asset; OptionId is set for a value picked from options.
    /// </summary>
    public class CustomAssetPropertyResponse
    {
        public int PropertyTypeTId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public int? UnitOfMeasureTId { get; set; }
        public int? OptionId { get; set; }
    }
}
