/*
 * Refers to an asset group through its TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References
{
    public class AssetGroupReference : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }
    }
}
