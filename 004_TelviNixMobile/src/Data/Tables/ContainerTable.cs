/*
 * Row mapping for Containers, tying each container id to an asset id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Containers")]
    public class ContainerTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int AssetId { get; set; }
    }
}
