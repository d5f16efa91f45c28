/*
 * Row mapping for ActionToUseStateMap, one action id and use-state id pair per row, read by
 * ActionToUseStateMapRepository.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ActionToUseStateMap")]
    public class ActionToUseStateMapTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ActionId { get; set; }
        public int UseStateId { get; set; }
    }
}
