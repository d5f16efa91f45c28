using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// A range of temporary tags: prefix, a number of NumericLength digits between the boundaries, and suffix; TagType holds a TemporaryTagType value.
/// </summary>
[Table("TemporaryTagRanges")]
public class TemporaryTagRangeTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Prefix { get; set; }
    public string Suffix { get; set; }
    public int NumericLength { get; set; }
    public int LowerBoundary { get; set; }
    public int UpperBoundary { get; set; }
    public int TagType { get; set; }
}
