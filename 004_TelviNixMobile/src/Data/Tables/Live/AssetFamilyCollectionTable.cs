using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live;

/// <summary>
/// A named collection of asset families.
/// </summary>
[Table("AssetFamilyCollections")]
public class AssetFamilyCollectionTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Name { get; set; }
}
