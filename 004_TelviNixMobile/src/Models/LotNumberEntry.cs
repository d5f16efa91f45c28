/*
 * Wraps a single lot number string, with no other data.
 */
namespace TelviNix.Mobile.Models
{
    public class LotNumberEntry
    {
        public string LotNumber { get; set; }
    }
}
