/*
 * Row mapping for SubActions. Each sits under an action id with a name, sort order, single-asset
 * limit flag, use-state filter string and optional group id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("SubActions")]
    public class SubActionTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ActionId { get; set; }
        public string Name { get; set; }
        public bool LimitToSingleAsset { get; set; }
        public int SortOrder { get; set; }
        public string UseStateIdFilter { get; set; }
        public int? SubActionGroupId { get; set; }
    }
}
