/*
 * Maps the ActionToUseStateMap SQLite table, which pairs an action id with a use state id under
 * its own Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("ActionToUseStateMap")]
public class ActionToUseStateMapTable
{
    [PrimaryKey] 
    public int Id { get; set; }

    public int ActionId { get; set; }
    public int UseStateId { get; set; }
}
