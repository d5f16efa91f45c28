using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// One analyte of a post-fill rule with its accepted range or values and its units (pipe-separated).
/// </summary>
[Table("PostFillAnalyteTypeRuleAnalytes")]
public class PostFillAnalyteTypeRuleAnalytesTable
{
    [PrimaryKey] public int Id { get; set; }
    public int AnalyteId { get; set; }
    public int RuleId { get; set; }
    public bool IsRequired { get; set; }
    public decimal LowerRange { get; set; }
    public decimal UpperRange { get; set; }
    public string ValidValueList { get; set; }
    public string UnitOfMeasure { get; set; }
}
