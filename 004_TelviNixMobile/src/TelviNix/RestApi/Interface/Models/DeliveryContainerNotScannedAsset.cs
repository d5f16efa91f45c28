/*
 * Counts unscanned assets of one product code inside a container, with their billing code,
 * whole-number quantity and lot number.
 */
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryContainerNotScannedAsset
    {
        public ProductCodeExistsRequest ProductCode { get; set; }
        public DeliveryBillingCode BillingCode { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
    }
}
