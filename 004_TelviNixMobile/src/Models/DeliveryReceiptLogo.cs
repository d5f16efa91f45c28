namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Stored receipt logo; the image data is already converted, so nothing here converts it.
    /// </summary>
    public class DeliveryReceiptLogo
    {
        public int? LocationId { get; set; } // Using null as all locations
        public string ConvertedLogoBase64 { get; set; } // Represents already converted OEM-compatible receipt logo, encoded as a string
        public int DotsPerLine { get; set; }
    }
}
