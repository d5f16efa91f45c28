/*
 * Row mapping for CustomAssetInfoTypeProductCodeMap. It pairs up to two type id and value
 * conditions, plus optional family, ownership, liquid and asset type fields, with a ValueToUse
 * string.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("CustomAssetInfoTypeProductCodeMap")]
    public class CustomAssetInfoTypeProductCodeMapTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int? TypeId1 { get; set; }
        public string Value1 { get; set; }
        public int? TypeId2 { get; set; }
        public string Value2 { get; set; }
        public string ValueToUse { get; set; }
        public int? AssetFamilyId { get; set; }
        public int? OwnershipId { get; set; }
        public bool? IsLiquid { get; set; }
        /// <summary>
        /// AssetType is a nullable short here, not an int id like the other keys.
        /// </summary>
        public short? AssetType { get; set; }
    }
}
