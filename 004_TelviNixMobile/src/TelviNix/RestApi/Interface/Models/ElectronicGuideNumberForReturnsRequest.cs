/*
 * Posts a trip and order number with counts of company-owned and customer-owned assets to request
 * an electronic guide number for returns; no body comes back.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/deliveries/requestelectronicguidenumberforreturns", "POST")]
    public class ElectronicGuideNumberForReturnsRequest : IReturnVoid
    {
        public string TripNumber { get; set; }
        public string OrderNumber { get; set; }
        public int CompanyOwnedAssetCount { get; set; }
        public int CustomerOwnedAssetCount { get; set; }
    }
}
