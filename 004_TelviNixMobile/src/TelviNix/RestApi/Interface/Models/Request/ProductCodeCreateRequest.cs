/*
 * Data for creating a product code: its TId, MId and a description.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class ProductCodeCreateRequest : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }

        public string Description { get; set; }
    }
}
