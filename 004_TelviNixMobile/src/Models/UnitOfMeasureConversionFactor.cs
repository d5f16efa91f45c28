/*
 * Links two units of measure, X and Y, with an optional X-to-Y factor and a converter type; both
 * checks treat the pair as usable in either direction.
 */
namespace TelviNix.Mobile.Models
{
    public class UnitOfMeasureConversionFactor
    {
        public int Id { get; set; }
        public int UnitOfMeasureXId { get; set; }
        public int UnitOfMeasureYId { get; set; }
        public decimal? XtoYFactor { get; set; }
        public string ConverterType { get; set; }

        public bool IsValidSource(int sourceUnitOfMeasureId)
        {
            return this.UnitOfMeasureXId == sourceUnitOfMeasureId || this.UnitOfMeasureYId == sourceUnitOfMeasureId;
        }

        /// <summary>
        /// For X=1 and Y=2, the pairs (1,2) and (2,1) are convertible but (1,3) is not.
        /// </summary>
        public bool CanConvert(int sourceUnitOfMeasureId, int targetUnitOfMeasureId)
        {
            return (sourceUnitOfMeasureId == this.UnitOfMeasureXId && targetUnitOfMeasureId == this.UnitOfMeasureYId)
                   || (sourceUnitOfMeasureId == this.UnitOfMeasureYId && targetUnitOfMeasureId == this.UnitOfMeasureXId);
        }
    }
}
