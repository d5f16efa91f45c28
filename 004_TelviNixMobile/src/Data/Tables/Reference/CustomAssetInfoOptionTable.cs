/*
 * Maps the CustomAssetInfoOptions SQLite table, where each row is one option of a custom asset
 * info type with its display text, stored value and sort order.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("CustomAssetInfoOptions")]
public class CustomAssetInfoOptionTable
{
    [PrimaryKey] public int Id { get; set; }

    public int TypeId { get; set; }
    public string DisplayName { get; set; }
    public string ValueToStore { get; set; }

    public int SortOrder { get; set; }
}
