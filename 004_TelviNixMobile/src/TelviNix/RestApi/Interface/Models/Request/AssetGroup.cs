/*
 * Request model with TId and MId that nests an AssetCategory object.
 */
namespace TelviNix.RestApi.Interface.Models.Request
{
    public class AssetGroup 
    {
        public int TId { get; set; }
        public string MId { get; set; }
        public AssetCategory AssetCategory { get; set; }
    }
}
