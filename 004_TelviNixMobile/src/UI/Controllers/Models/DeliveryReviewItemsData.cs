/*
 * Holds the assets, containers, hard goods and service items entered for a delivery, either
 * starting empty or copied from an action's current collections. Only the four lists are
 * serialized. The filtered views and totals are JsonIgnore and are recomputed from the lists on
 * every read.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    /// <summary>
    /// Entered items that are pending review
    /// </summary>
    public class DeliveryReviewItemsData
    {
        public DeliveryReviewItemsData()
        {
            EnteredAssets = new List<IAssetEntry>();
            EnteredHardGoods = new List<HardGoodEntry>();
            EnteredContainers = new List<ContainerEntry>();
            EnteredServiceItems = new List<ServiceItemEntry>();
        }

        /// <summary>
        /// The copied lists are new, but their entries are the same instances the action holds.
        /// </summary>
        public DeliveryReviewItemsData(BaseAction action)
        {
            EnteredAssets = action.AllAssets.ToList();
            EnteredContainers = action.Containers.ToList();
            EnteredHardGoods = action.HardGoods.ToList();
            EnteredServiceItems = action.ServiceItems.ToList();
        }

        public List<IAssetEntry> EnteredAssets { get; set; }
        public List<ContainerEntry> EnteredContainers { get; set; }
        public List<HardGoodEntry> EnteredHardGoods { get; set; }

        public List<ServiceItemEntry> EnteredServiceItems { get; set; }

        [JsonIgnore]
        public IEnumerable<AssetEntry> UniqueAssets => EnteredAssets.OfType<AssetEntry>();

        /// <summary>
        /// Only AssetEntry items are checked, and a null container id never matches.
        /// </summary>
        public bool ContainerIsInAssetList(ContainerEntry containerEntry)
        {
            return UniqueAssets.Any(ast => ast.AssetId.HasValue && ast.AssetId == containerEntry.AssetId);
        }

        /// <summary>
        /// Each service item adds one regardless of its own quantity; for example, two shipped
        /// assets of 1, a hard good of 3.5 and two service items give 7.5.
        /// </summary>
        [JsonIgnore]
        public decimal TotalShipQuantity => EnteredAssets.Where(ea => ea.IsShip).Sum(ea => ea.DisplayQuantity) +
                                            EnteredHardGoods.Sum(ehg => ehg.DisplayQuantity) +
                                            EnteredServiceItems.Count;

        [JsonIgnore]
        public int TotalReturnQuantity => EnteredAssets.Where(ea => ea.IsReturn).Sum(ea => ea.DisplayQuantity);

        /// <summary>
        /// Nothing is deduplicated, so a container that is also present as an asset is yielded
        /// twice.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<IEnteredItem> AllEnteredItems => EnteredAssets.Cast<IEnteredItem>()
            .Concat(EnteredContainers)
            .Concat(EnteredHardGoods)
            .Concat(EnteredServiceItems);
    }
}
