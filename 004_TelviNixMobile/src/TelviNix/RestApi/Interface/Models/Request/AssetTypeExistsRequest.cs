/*
 * Refers to an existing asset type by TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class AssetTypeExistsRequest : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }
    }
}
