/*
 * A decimal bulk quantity together with its unit of measure code.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes
{
    public class VerifiedOrderBulkQuantity
    {
        public decimal Value { get; set; }
        
        public UnitOfMeasureReference UnitOfMeasure { get; set; }
    }
}
