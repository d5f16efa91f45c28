/*
 * Carries an asset type as TId and MId, as used by a delivery's not-scanned asset entries.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryAssetType : IResourceIdAlternatives
    {
        public int TId { get; set; }
        public string MId { get; set; }
    }
}
