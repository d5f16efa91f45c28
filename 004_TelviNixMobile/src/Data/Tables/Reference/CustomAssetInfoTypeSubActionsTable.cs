/*
 * Maps the CustomAssetInfoTypeSubActions SQLite table, where each row links a custom asset info
 * type to a sub-action.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("CustomAssetInfoTypeSubActions")]
public class CustomAssetInfoTypeSubActionsTable
{
    [PrimaryKey] public int Id { get; set; }

    public int CustomAssetInfoTypeId { get; set; }
    public int SubActionId { get; set; }
}
