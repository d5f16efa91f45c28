/*
 * Refers to an asset family through its TId and MId identifiers.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References
{
    public class AssetFamilyReference : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }
    }
}
