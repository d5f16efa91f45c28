/*
 * Pairs a numeric correlation type with a correlation id string.
 */
namespace TelviNix.RestApi.Interface.Common
{
    public class RecordCorrelation
    {
        public int CorrelationTypeId { get; set; }

        public string CorrelationId { get; set; }
    }
}
