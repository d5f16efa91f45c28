using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live;

/// <summary>
/// A kind of electronic guide number with the name the client gives it.
/// </summary>
[Table("ElectronicGuideNumberTypes")]
public class ElectronicGuideNumberTypesTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Description { get; set; }
    public string ClientGivenName { get; set; }
    public int DisplayIndex { get; set; }
}
