/*
 * Holds the hard goods and service items entered for maintenance work pending review, either
 * starting empty or copied from an action's collections. The total and the combined item view are
 * JsonIgnore and are derived from the two lists on each read.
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
    public class MaintenanceReviewItemsData
    {
        public List<HardGoodEntry> EnteredHardGoods { get; set; }

        public List<ServiceItemEntry> EnteredServiceItems { get; set; }

        public MaintenanceReviewItemsData()
        {
            EnteredHardGoods = new List<HardGoodEntry>();
            EnteredServiceItems = new List<ServiceItemEntry>();
        }

        public MaintenanceReviewItemsData(BaseAction action)
        {
            EnteredHardGoods = action.HardGoods.ToList();
            EnteredServiceItems = action.ServiceItems.ToList();
        }

        /// <summary>
        /// Each service item counts as one unit, added to the summed hard good display quantities.
        /// </summary>
        [JsonIgnore]
        public decimal TotalShipQuantity => EnteredHardGoods.Sum(ehg => ehg.DisplayQuantity) +
                                            EnteredServiceItems.Count;

        [JsonIgnore]
        public IEnumerable<IEnteredItem> AllEnteredItems => EnteredHardGoods.Cast<IEnteredItem>()
            .Concat(EnteredServiceItems);
    }
}
