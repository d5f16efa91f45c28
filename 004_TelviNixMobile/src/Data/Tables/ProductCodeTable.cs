/*
 * Row mapping for ProductCodes, with names, descriptions, asset type, status, empty flag, UN
 * identifiers and a volume-required flag.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ProductCodes")]
    public class ProductCodeTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public int AssetTypeId { get; set; }
        public int Status { get; set; }
        public bool IsEmpty { get; set; }
        /// <summary>
        /// Nullable link to another product code id, absent when the row has none.
        /// </summary>
        public int? EmptyProductCodeId { get; set; }
        public string UNHazardIdentifier { get; set; }
        public string UNNumber { get; set; }
        public bool IsVolumeRequiredDuringDelivery { get; set; }
    }
}
