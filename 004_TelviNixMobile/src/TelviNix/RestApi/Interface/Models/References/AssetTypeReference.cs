/*
 * Refers to an asset type through its TId and MId, with its name.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References
{
    public class AssetTypeReference : IResourceIdAlternatives
    {
        public int TId { get; set; }

		public string MId { get; set; }

        public string Name { get; set; }
    }
}
