/*
 * Row mapping for CustomAssetInfoTypes, which describes a custom info field by data type code,
 * name, format string and optional unit of measure type id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("CustomAssetInfoTypes")]
    public class CustomAssetInfoTypeTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        /// <summary>
        /// DataType is a raw int code with no enum attached.
        /// </summary>
        public int DataType { get; set; }
        public string Name { get; set; }
        public string FormatString { get; set; }
        public bool IsCopiedForwardOnNextAsset{ get; set; }
        public int? UnitOfMeasureTypeId { get; set; }
        public string BooleanOptionNames { get; set; }
    }
}
