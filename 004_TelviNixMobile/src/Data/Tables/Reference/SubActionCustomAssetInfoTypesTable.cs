using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// Links a sub-action to a custom asset info type it sets.
/// </summary>
[Table("SubActionCustomAssetInfoTypes")]
public class SubActionCustomAssetInfoTypesTable
{
    [PrimaryKey] public int Id { get; set; }
    public int SubActionId { get; set; }
    public int CustomAssetInfoTypeId { get; set; }
    public bool AppliesToAllAssets { get; set; }
}
