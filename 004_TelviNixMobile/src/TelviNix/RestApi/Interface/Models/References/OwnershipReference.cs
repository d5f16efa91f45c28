using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.References
{
    public class OwnershipReference : IResourceIdAlternatives
    {
        /// <summary>
        /// Transite id of the ownership.
        /// </summary>
        public int TId { get; set; }

        /// <summary>
        /// Client-specified identifier for the ownership.
        /// </summary>
        public string MId { get; set; }

		/// <summary>
		/// The name of the ownership.
		/// </summary>
        public string Name { get; set; }
    }
}
