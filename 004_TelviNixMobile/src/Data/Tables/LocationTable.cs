/*
 * Row mapping for Locations, with a short string, name, type, sort order and permission type.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Locations")]
    public class LocationTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Str { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// LotNumberId and DeliveryId are strings, not int ids.
        /// </summary>
        public string LotNumberId { get; set; }
        public string DeliveryId { get; set; }
        public int PermissionType { get; set; }
    }
}
