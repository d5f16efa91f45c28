/*
 * Tag value and serial number of one asset on a lot label.
 */
namespace TelviNix.Mobile.Models
{
    public class LotLabelAssetDetails
    {
        public string TagValue { get; set; }
        public string SerialNumber { get; set; }
    }
}
