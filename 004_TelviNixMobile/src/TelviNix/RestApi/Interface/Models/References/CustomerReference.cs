/*
 * Customer by TId, MId and name; Parent nests another CustomerReference, allowing a chain of
 * parents.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References
{
    public class CustomerReference : IResourceIdAlternatives
    {
        public int TId { get; set; }

		public string MId { get; set; }

        public string Name { get; set; }

        public CustomerReference Parent { get; set; }
    }
}
