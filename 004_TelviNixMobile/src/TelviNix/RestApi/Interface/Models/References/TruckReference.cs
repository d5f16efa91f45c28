using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References
{
    public class TruckReference : IResourceIdAlternatives
    {
        /// <summary>
        /// Transite id of this truck.
        /// </summary>
        public int TId { get; set; }

        /// <summary>
        /// Client-specified identifier for the truck.
        /// </summary>
        public string MId { get; set; }
        
        /// <summary>
        /// Name of the truck.
        /// </summary>
        public string Name { get; set; }
    }
}
