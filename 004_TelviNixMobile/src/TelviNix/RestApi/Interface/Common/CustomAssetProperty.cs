/*
 * A property value keyed by TId, paired with its unit of measure.
 */
namespace TelviNix.RestApi.Interface.Common
{
    public class CustomAssetProperty
    {
        public int TId { get; set; }

        public string Value { get; set; }

        public string UnitOfMeasure { get; set; }
    }
}
