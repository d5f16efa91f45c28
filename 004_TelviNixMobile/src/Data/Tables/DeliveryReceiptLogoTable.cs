/*
 * Row mapping for DeliveryReceiptLogos, holding a logo per location id as a Base64 string with a
 * dots-per-line value.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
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
