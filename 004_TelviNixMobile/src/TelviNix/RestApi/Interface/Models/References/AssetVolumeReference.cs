/*
 * A decimal volume paired with a unit of measure code reference.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
    public class AssetVolumeReference
    {
        public decimal Value { get; set; }

	    public UnitOfMeasureReference UnitOfMeasure { get; set; }
    }
}
