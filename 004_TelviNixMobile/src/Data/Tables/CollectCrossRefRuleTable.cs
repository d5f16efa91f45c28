/*
 * Row mapping for CollectCrossRefRules; each row pairs an asset type id with an ownership id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("CollectCrossRefRules")]
    public class CollectCrossRefRuleTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int AssetTypeId { get; set; }
        public int OwnershipId { get; set; }
    }
}
