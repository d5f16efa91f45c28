/*
 * Splits a delivery's assets into tagged assets handed off and not-scanned entries counted by
 * product code; the constructor starts both lists empty.
 */
using System.Collections.Generic;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryAssetCollection
    {
        public DeliveryAssetCollection()
        {
            Tagged = new List<HandoffTaggedAsset>();
            NotScanned = new List<DeliveryNotScannedAsset>();
        }
        public List<HandoffTaggedAsset> Tagged { get; set; }
        public List<DeliveryNotScannedAsset> NotScanned { get; set; }
    }
}
