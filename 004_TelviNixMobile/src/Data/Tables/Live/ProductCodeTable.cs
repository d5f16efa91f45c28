/*
 * Describes a row of the ProductCodes table, keyed by Id, whose properties map to columns of the
 * same name. The nullable ints, EmptyProductCodeId and the two unit-of-measure ids, read back as
 * null when the column is NULL. The boolean flags and FixedDefaultVolume always hold a value.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live
{
    [Table("ProductCodes")]
    public class ProductCodeTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string OriginalName { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public int AssetTypeId { get; set; }
        public int Status { get; set; }
        public bool IsEmpty { get; set; }
        public int? EmptyProductCodeId { get; set; }
        public string UNHazardIdentifier { get; set; }
        public string UNNumber { get; set; }
        public bool IsVolumeRequiredDuringDelivery { get; set; }
        public bool IsLotNumberRequiredDuringDelivery { get; set; }
        public bool IsLotNumberRequiredDuringPick { get; set; }
        public bool IsLotNumberRequiredDuringLoad { get; set; }
        public bool IsLotNumberRequiredDuringUnload { get; set; }
        public decimal FixedDefaultVolume { get; set; }
        public int? UnitOfMeasureId { get; set; }
        public int? SecondaryUnitOfMeasureId { get; set; }
    }
}
