using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// One audited asset or product line: the quantity expected at the customer and the quantity found.
    /// </summary>
    public class CustomerAuditAsset
    {
        public int AssetId { get; set; }

        public string TrackNum { get; set; }

        public string CrossRef { get; set; }

        public ProductCodeReference ProductCode { get; set; }

        public int Quantity { get; set; }

        public int FoundQuantity { get; set; }
    }
}
