/*
 * Carries both a TId and an MId for a default price location, matching IResourceIdAlternatives.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class DefaultPriceLocation : IResourceIdAlternatives
    {
        public int TId { get; set; }
        public string MId { get; set; }
    }
}
