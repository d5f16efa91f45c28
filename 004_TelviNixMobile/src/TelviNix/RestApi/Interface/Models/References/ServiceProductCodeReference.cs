/*
 * Refers to a service product code through its TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References
{
    public class ServiceProductCodeReference : IResourceIdAlternatives
    {
        public int TId { get; set; }

		public string MId { get; set; }
    }
}
