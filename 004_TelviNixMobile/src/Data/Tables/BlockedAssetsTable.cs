/*
 * Row mapping for BlockedAssets, storing one asset identity string per row.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("BlockedAssets")]
    public class BlockedAssetsTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string AssetIdentity { get; set; }
    }
}
