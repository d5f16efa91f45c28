/*
 * Options for collecting a tag and serial number, with a flag making the serial required.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public interface ICollectBarcodeAndSerialOptions
    {
        string SerialNumber { get; set; }
        ScannedItem Tag { get; set; }
        bool SerialNumberRequired { get; set; }
    }
}
