using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live;

/// <summary>
/// The note kept for an asset, found by asset id, track number or cross reference (serial number).
/// </summary>
[Table("AssetNotes")]
public class AssetNoteTable
{
    [PrimaryKey] public int AssetId { get; set; }
    public string TrackNum { get; set; }
    public string CrossRef { get; set; }
    public string Note { get; set; }
}
