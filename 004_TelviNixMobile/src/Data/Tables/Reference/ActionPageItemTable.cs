/*
 * Maps the ActionPageItems SQLite table, where each row places an action at a position on a page
 * under its own Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("ActionPageItems")]
public class ActionPageItemTable
{
    [PrimaryKey] public int Id { get; set; }

    public int PageId { get; set; }
    public int ActionId { get; set; }
    public int PagePosition { get; set; }
}
