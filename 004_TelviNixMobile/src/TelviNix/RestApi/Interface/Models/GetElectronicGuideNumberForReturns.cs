using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Asks for the answer to a guide number request for returned assets.
    /// </summary>
    [Route("/deliveries/electronicguidenumberforreturns", "GET")]
    public class GetElectronicGuideNumberForReturns : IReturn<ElectronicGuideNumberForReturnsResponse>
    {
        public string TripNumber { get; set; }
        public string OrderNumber { get; set; }
        public int CompanyOwnedAssetCount { get; set; }
        public int CustomerOwnedAssetCount { get; set; }
    }
}
