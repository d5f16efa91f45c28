/*
 * Maps the ActionPages SQLite table, with one row per page holding a localized name and a page
 * number.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("ActionPages")]
public class ActionPageTable
{
    [PrimaryKey] public int Id { get; set; }

    public string LocalizedName { get; set; }
    public int PageNumber { get; set; }
}
