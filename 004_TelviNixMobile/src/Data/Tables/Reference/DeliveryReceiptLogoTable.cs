/*
 * Maps the DeliveryReceiptLogos SQLite table: one row per logo, with its base64 image, location
 * and dots per line.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference
{
    [Table("DeliveryReceiptLogos")]
    public class DeliveryReceiptLogoTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int LocationId { get; set; }
        public string ConvertedLogoBase64 { get; set; }
        public int DotsPerLine { get; set; }
    }
}
