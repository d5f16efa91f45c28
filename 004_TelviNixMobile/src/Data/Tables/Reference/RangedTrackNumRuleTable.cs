using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// A tracking number range; the boundaries are stored as text and CountryCodeId/IssuerCodeId point at the code tables.
/// </summary>
[Table("RangedTrackNumRules")]
public class RangedTrackNumRuleTable
{
    [PrimaryKey] public int Id { get; set; }
    public int AppliesTo { get; set; }
    public int? AssetFamilyId { get; set; }
    public int? CountryCodeId { get; set; }
    public int? IssuerCodeId { get; set; }
    public string Prefix { get; set; }
    public string LowerBoundary { get; set; }
    public string UpperBoundary { get; set; }
    public int TotalLength { get; set; }
}
