/*
 * Refers to an existing hard-good product code by TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class HardGoodProductCodeExistsRequest : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }
    }
}
