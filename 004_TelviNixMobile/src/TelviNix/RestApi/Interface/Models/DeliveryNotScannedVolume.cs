/*
 * One volume amount with an optional unit of measure id.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryNotScannedVolume
    {
        public decimal Volume { get; set; }
        public int? UnitOfMeasureId { get; set; }
    }
}
