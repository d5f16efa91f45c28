using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// An asset family that may be filled on a rack.
/// </summary>
[Table("RackAssetFamilies")]
public class RackAssetFamilyTable
{
    [PrimaryKey] public int Id { get; set; }
    public int RackId { get; set; }
    public int AssetFamilyId { get; set; }
}
