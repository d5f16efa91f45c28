using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// Rule choosing the analytes to test; each filter is a comma-separated id list, -1 meaning any.
/// </summary>
[Table("PostFillAnalyteTypeRules")]
public class PostFillAnalyteTypeRulesTable
{
    [PrimaryKey] public int Id { get; set; }
    public string AssetCatIdFilter { get; set; }
    public string AssetGroupIdFilter { get; set; }
    public string AssetTypeIdFilter { get; set; }
    public string Description { get; set; }
    public string LocationIdFilter { get; set; }
    public string ActionIdFilter { get; set; }

    /// <summary>
    /// The column is ProductCodeIdFilter.
    /// </summary>
    [Column("ProductCodeIdFilter")] public string ProductCodeFilter { get; set; }
}
