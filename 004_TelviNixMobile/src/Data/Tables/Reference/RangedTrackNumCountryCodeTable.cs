using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// Country code that may start a ranged tracking number.
/// </summary>
[Table("RangedTrackNumCountryCodes")]
public class RangedTrackNumCountryCodeTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Code { get; set; }
}
