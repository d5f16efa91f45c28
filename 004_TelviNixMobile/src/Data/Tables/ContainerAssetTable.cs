/*
 * Row mapping for ContainerAssets, linking an asset id to a container id, with an IsRemoved flag.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ContainerAssets")]
    public class ContainerAssetTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ContainerId { get; set; }
        public int AssetId { get; set; }
        public bool IsRemoved { get; set; }
    }
}
