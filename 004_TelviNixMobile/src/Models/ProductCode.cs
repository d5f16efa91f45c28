using SQLite;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Product code of a tracked asset, read straight from the ProductCodes query with its asset
    /// type, group and category. Status holds a ProductCodeStatus value.
    /// </summary>
    [Table("ProductCodes")]
    public class ProductCode : ISelectableItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string OriginalName { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public int AssetTypeId { get; set; }
        public string AssetTypeName { get; set; }
        public int AssetGroupId { get; set; }
        public string AssetGroupName { get; set; }
        public int AssetCategoryId { get; set; }
        public string AssetCategoryName { get; set; }
        public int Status { get; set; }
        public bool IsEmpty { get; set; }
        public int? EmptyProductCodeId { get; set; }
        public bool IsBulkTank { get; set; }
        public bool IsVolumeRequiredDuringDelivery { get; set; }
        public bool IsLotNumberRequiredDuringDelivery { get; set; }
        public bool IsLotNumberRequiredDuringPick { get; set; }
        public bool IsLotNumberRequiredDuringLoad { get; set; }
        public bool IsLotNumberRequiredDuringUnload { get; set; }
        public string UNNumber { get; set; }
        public string UNHazardIdentifier { get; set; }
        public decimal FixedDefaultVolume { get; set; }
        public int? UnitOfMeasureId { get; set; }
        public int? SecondaryUnitOfMeasureId { get; set; }

        /// <summary>
        /// The bulk product name that delivery line matching writes on a bulk tank's product code
        /// and groups its lines by; not stored.
        /// </summary>
        [Ignore]
        public string BulkTankDisplayName { get; set; }

        [Ignore]
        public bool IsFull => !IsEmpty;

        /// <summary>
        /// A product code without a positive id is not a stored one.
        /// </summary>
        [Ignore]
        public bool IsValid => Id > 0;

        [Ignore]
        public bool IsInvalid => !IsValid;

        /// <summary>
        /// A full product code that names the product code of its empty asset.
        /// </summary>
        [Ignore]
        public bool IsFullAndHasEmptyAssigned => IsFull && EmptyProductCodeId.HasValue;

        /// <summary>
        /// Category, group and type names joined as "category::group::type".
        /// </summary>
        [Ignore]
        public string CatGrpTypeName => $"{AssetCategoryName}::{AssetGroupName}::{AssetTypeName}";

        [Ignore]
        public int? ItemId => Id;

        [Ignore]
        public string ItemDisplayName => Name;

        [Ignore]
        public string ItemDescription => Description;

        /// <summary>
        /// Falls back to the short description when the description has no value.
        /// </summary>
        public string GetDescription()
        {
            return Description.ValueOr(ShortDescription);
        }

        /// <summary>
        /// Copies of one product code (each asset entry carries its own) are the same product code,
        /// by id: the receipts and the audit lines group assets by their product code.
        /// </summary>
        public override bool Equals(object obj) => obj is ProductCode other && Id == other.Id;

        public override int GetHashCode() => Id;
    }
}
