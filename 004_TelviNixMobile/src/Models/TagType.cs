/*
 * Distinguishes barcode tags from RFID tags.
 */
namespace TelviNix.Mobile.Models
{
    public enum TagType
    {
        Barcode = 0,
        Rfid = 1
    }
}
