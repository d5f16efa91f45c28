using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Asks whether an asset may take a new product code or asset family.
    /// </summary>
    [Route("/assets/{assetid}/reclassification/validate", "GET")]
    public class ValidateReclassification : IReturn<bool>
    {
        public int AssetId { get; set; }
        public int? NewProductCodeId { get; set; }
        public int? NewAssetFamilyId { get; set; }
    }
}
