/*
 * Counts audit assets of one product code that were entered without a scan, with the position
 * where they were recorded.
 */
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerAuditEnteredNotScannedAsset
    {
        public ProductCodeCreateRequest ProductCode { get; set; }

        public int Quantity { get; set; }

        public Geolocation Geolocation { get; set; }
    }
}
