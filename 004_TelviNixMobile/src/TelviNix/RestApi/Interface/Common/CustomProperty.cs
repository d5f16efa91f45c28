/*
 * A property value keyed by TId, without any unit of measure.
 */
namespace TelviNix.RestApi.Interface.Common
{
    public class CustomProperty
    {
        public int TId { get; set; }

        public string Value { get; set; }
    }
}
