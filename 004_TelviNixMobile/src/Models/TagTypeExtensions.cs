/*
 * Maps RFID scanners to RFID tags and every other scanner type to Barcode.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.Models
{
    public static class TagTypeExtensions
    {
        public static TagType ToTagType(this ScannerType scannerType)
            => scannerType == ScannerType.Rfid ? TagType.Rfid : TagType.Barcode;
    }
}
