using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// The converted receipt logo of a location; the row without a location is the default logo.
/// </summary>
[Table("DeliveryReceiptLogos")]
public class ReceiptLogoTable
{
    [PrimaryKey] public int Id { get; set; }
    public int? LocationId { get; set; }
    public string ConvertedLogoBase64 { get; set; }
    public int DotsPerLine { get; set; }
}
