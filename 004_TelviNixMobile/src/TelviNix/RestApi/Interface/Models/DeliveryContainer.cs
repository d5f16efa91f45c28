/*
 * Describes one container on a delivery by its TId and asset id, with the tagged assets,
 * not-scanned product quantities and hard goods inside it.
 */
using System.Collections.Generic;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryContainer
    {
        /// <summary>
        /// All three content lists start empty, so a new container holds empty lists rather than
        /// null.
        /// </summary>
        public DeliveryContainer()
        {
            ContainerAssets = new List<DeliveryContainerAsset>();
            ContainerNotScannedAssets = new List<DeliveryContainerNotScannedAsset>();
            ContainerHardGoods = new List<DeliveryContainerHardGood>();
        }

        public int TId { get; set; }
        public int AssetId { get; set; }
        public List<DeliveryContainerAsset> ContainerAssets { get; set; }
        public List<DeliveryContainerNotScannedAsset> ContainerNotScannedAssets { get; set; }
        public List<DeliveryContainerHardGood> ContainerHardGoods { get; set; }
    }
}
