/*
 * Container record listing its scanned assets and its not-scanned entries.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public class Container
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public List<ContainerAsset> ContainerAssets { get; set; }
        public List<ContainerNonHolderNSAsset> ContainerNotScannedAssets { get; set; }
    }
}
