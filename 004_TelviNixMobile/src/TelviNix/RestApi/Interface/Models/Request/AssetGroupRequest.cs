/*
 * Names an asset group through TId and MId, nesting the asset category it belongs to.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class AssetGroupRequest : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }

        public AssetCategoryRequest AssetCategory { get; set; }
    }
}
