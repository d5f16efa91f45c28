using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Asks how many days after filling a product code expires at a location.
    /// </summary>
    [Route("/productcodes/{tid}/expiration", "GET")]
    public class ProductCodeExpiration : IReturn<ProductCodeExpirationResult>
    {
        public int TId { get; set; }
        public ProductCodeExpirationLocation Location { get; set; }
    }

    public class ProductCodeExpirationLocation
    {
        public int TId { get; set; }
    }

    /// <summary>
    /// The days to expiry, or why they could not be worked out.
    /// </summary>
    public class ProductCodeExpirationResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public int? DaysToExpire { get; set; }
    }

    /// <summary>
    /// Asks for the product codes of every kind that a holder has used.
    /// </summary>
    [Route("/customers/{holderid}/productcodes/used", "GET")]
    public class UsedProductCodesByHolder : IReturn<AllTypeProductCodesResult>
    {
        public int HolderId { get; set; }
        public bool ExcludeEmptyProductCodes { get; set; }
    }

    public class AllTypeProductCodesResult
    {
        public List<ProductCodeReference> ProductCodes { get; set; } = new List<ProductCodeReference>();
        public List<HardGoodProductCodeReference> HardGoodProductCodes { get; set; } = new List<HardGoodProductCodeReference>();
        public List<ServiceProductCodeReference> ServiceProductCodes { get; set; } = new List<ServiceProductCodeReference>();
    }
}
