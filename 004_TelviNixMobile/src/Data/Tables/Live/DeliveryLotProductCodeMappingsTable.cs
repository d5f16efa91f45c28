using System;
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live
{
    /// <summary>
    /// Links a lot number on a trip to a product code or a hard good product code.
    /// </summary>
    [Table("DeliveryLotProductCodeMappings")]
    public class DeliveryLotProductCodeMappingsTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string TripNumber { get; set; }
        public string LotNumber { get; set; }
        public int? ProductCodeId { get; set; }
        public int? HardGoodProductCodeId { get; set; }
        public int MappingType { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
