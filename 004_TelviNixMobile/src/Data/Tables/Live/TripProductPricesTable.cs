/*
 * Maps a TripProductPrices row keyed by Id. It has three nullable ids, one each for plain,
 * hard-good and service product codes, the same three kinds the product facade reads. TripDate is
 * held as text and TaxRate may be null.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live
{
    [Table("TripProductPrices")]
    public class TripProductPricesTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string TripNumber { get; set; }
        public string TripDate { get; set; }
        public int HolderId { get; set; }
        public string Currency { get; set; }
        public int? ProductCodeId { get; set; }
        public int? HardGoodProductCodeId { get; set; }
        public int? ServiceProductCodeId { get; set; }
        public decimal Price { get; set; }
        public decimal? TaxRate { get; set; }
        public int BranchLocationId { get; set; }
        public int? UnitOfMeasureId { get; set; }
    }
}
