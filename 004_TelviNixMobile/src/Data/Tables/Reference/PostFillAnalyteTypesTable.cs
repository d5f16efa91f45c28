using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// An analyte tested after a fill; EntryMethod holds an AnalyteEntryMethodTypes value and ValueList the pipe-separated values to pick from.
/// </summary>
[Table("PostFillAnalyteTypes")]
public class PostFillAnalyteTypesTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Name { get; set; }
    public int EntryMethod { get; set; }
    public string ValueList { get; set; }
    public int Status { get; set; }
}
