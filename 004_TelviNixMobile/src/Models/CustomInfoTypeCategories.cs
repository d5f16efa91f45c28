/*
 * Lists info type categories with explicit values from 0 to 15 and no gaps.
 */
namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The allowed values for the CustomInfoTypeCategoryId field
    /// </summary>
    public enum CustomInfoTypeCategories
    {
        /// <summary>
        /// NotSet is 0, the value an unassigned field of this enum holds by default.
        /// </summary>
        NotSet = 0,
        HolderInfo = 1,
        ProductCodeInfo = 2,
        AssetTypeInfo = 3,
        AssetCategoryInfo = 4,
        AssetFamilyInfo = 5,
        LocationInfo = 6,
        UserInfo = 7,
        AssetGroup = 8,
        AssetFamilyCollectionInfo = 9,
        DeviceInfo = 10,
        BranchLocationInfo = 11,
        HardGoods = 12,
        RecordCorrelation = 13,
        ServiceProductCode = 14,
        TruckLocationInfo = 15
    }
}
