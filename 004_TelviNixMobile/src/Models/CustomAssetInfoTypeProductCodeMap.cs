/*
 * Holds one mapping row of optional type/value pairs and asset filters, with ValueToUse as the
 * value tied to them.
 */
namespace TelviNix.Mobile.Models
{
    public class CustomAssetInfoTypeProductCodeMap
    {
        public int? TypeId1 { get; set; }
        public string Value1 { get; set; }
        public int? TypeId2 { get; set; }
        public string Value2 { get; set; }
        public int? AssetFamilyId { get; set; }
        public int? OwnershipId { get; set; }
        public int? OwnershipTypeId { get; set; }
        public FilterAssetType? AssetType { get; set; }
        public bool? IsLiquid { get; set; }
        public string ValueToUse { get; set; }

        /// <summary>
        /// Members are numbered from 1, so zero is not a defined member.
        /// </summary>
        public enum FilterAssetType
        {
            Asset = 1,
            Bundle = 2,
            Container = 3
        }
    }
}
