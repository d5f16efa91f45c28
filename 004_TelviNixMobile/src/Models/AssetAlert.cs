/*
 * Pairs an alert text with the asset it concerns, identified by AssetId, Tag and SerialNumber.
 */
namespace TelviNix.Mobile.Models
{
    public class AssetAlert
    {
        public int AssetId { get; set; }
        public string Tag { get; set; }

        public string SerialNumber { get; set; }

        public string AlertText { get; set; }

        public AssetAlert()
        {
        }

        /// <summary>
        /// Copies the four arguments as given and does not check any of them.
        /// </summary>
        public AssetAlert(int assetId, string tag, string serialNumber, string alertText)
        {
            AssetId = assetId;
            Tag = tag;
            SerialNumber = serialNumber;
            AlertText = alertText;
        }
    }
}
