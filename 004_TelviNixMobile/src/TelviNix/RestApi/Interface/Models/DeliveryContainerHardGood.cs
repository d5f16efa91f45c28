/*
 * A hard good packed in a container: product code, a decimal quantity that allows fractions, a lot
 * number and an optional owner flag id.
 */
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryContainerHardGood
    {
        public HardGoodProductCodeCreateRequest ProductCode { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
    }
}
