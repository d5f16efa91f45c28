/*
 * One display delivery line together with all asset entries that belong to it.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public class DeliveryLineHolder
    {
        public DisplayDeliveryLine DisplayDeliveryLine { get; set; }

        public List<IAssetEntry> AllAssets { get; set; }
    }
}
