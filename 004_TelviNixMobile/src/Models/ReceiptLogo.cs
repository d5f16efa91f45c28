namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A receipt logo already converted for a printer of DotsPerLine dots; LocationId is null for
    /// the default logo.
    /// </summary>
    public class ReceiptLogo
    {
        public int? LocationId { get; set; }
        public string ConvertedLogoBase64 { get; set; }
        public int DotsPerLine { get; set; }
    }
}
