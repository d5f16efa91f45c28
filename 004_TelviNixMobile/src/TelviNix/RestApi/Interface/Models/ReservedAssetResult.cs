using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// An asset reserved for an order.
    /// </summary>
    public class ReservedAssetResult
    {
        public int AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public ProductCodeReference ProductCode { get; set; }
    }
}
