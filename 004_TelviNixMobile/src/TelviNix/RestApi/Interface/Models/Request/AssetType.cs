/*
 * Request model with TId and MId, nesting AssetGroup, which nests AssetCategory.
 */
namespace TelviNix.RestApi.Interface.Models.Request
{
    public class AssetType 
    {
        public int TId { get; set; }
        public string MId { get; set; }
        public AssetGroup AssetGroup { get; set; }
    }
}
