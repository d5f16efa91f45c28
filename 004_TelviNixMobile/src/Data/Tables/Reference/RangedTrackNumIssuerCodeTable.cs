using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// Issuer code that may follow the country code of a ranged tracking number.
/// </summary>
[Table("RangedTrackNumIssuerCodes")]
public class RangedTrackNumIssuerCodeTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Code { get; set; }
}
