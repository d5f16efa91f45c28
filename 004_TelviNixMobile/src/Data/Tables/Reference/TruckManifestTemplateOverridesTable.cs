using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// A truck manifest template that replaces the configured one at its assigned locations.
/// </summary>
[Table("TruckManifestTemplateOverrides")]
public class TruckManifestTemplateOverridesTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Content { get; set; }
}
