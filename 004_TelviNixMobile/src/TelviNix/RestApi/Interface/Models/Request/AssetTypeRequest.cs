/*
 * Names an asset type through TId and MId, nesting its asset group and, through that, its
 * category.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class AssetTypeRequest : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }

        public AssetGroupRequest AssetGroup { get; set; }
    }
}
