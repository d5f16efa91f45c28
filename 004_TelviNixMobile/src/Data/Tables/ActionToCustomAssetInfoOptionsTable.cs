/*
 * Row mapping for ActionToCustomAssetInfoOptions, where each row ties an action id to one custom
 * asset info type id and option id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ActionToCustomAssetInfoOptions")]
    public class ActionToCustomAssetInfoOptionsTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ActionId { get; set; }
        public int CustomAssetInfoTypeId { get; set; }
        public int CustomAssetInfoOptionId { get; set; }
    }
}
