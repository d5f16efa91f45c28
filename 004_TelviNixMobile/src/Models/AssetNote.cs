/*
 * Pairs a note text with an asset's Id, track number and cross reference.
 */
namespace TelviNix.Mobile.Models
{
    public class AssetNote
    {
        public int AssetId { get; set; }

        public string? TrackNum { get; set; }

        public string? CrossRef { get; set; }

        public string? Note { get; set; }
    }
}
