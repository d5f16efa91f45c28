/*
 * Describes an order on a trip with its holder, destination, quantities and line items, and
 * converts itself to an Order. Reserved totals and completeness come from the line items.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    public class TripOrderInfo
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; }
        public int? HolderId { get; set; }
        public string HolderStr { get; set; }
        public string HolderName { get; set; }
        public int? DestLocationId { get; set; }
        public string DestLocationStr { get; set; }
        public string DestLocationName { get; set; }
        public int OrderQuantity { get; set; }
        public int ReturnQuantity { get; set; }
        public List<TripOrderLineItem> LineItems { get; set; }
        public bool IsReserveForOrder { get; set; }

        /// <summary>
        /// Null LineItems yields false, while an empty list yields true because All over no items
        /// is true.
        /// </summary>
        [JsonIgnore]
        public bool ReserveComplete => LineItems?.All(li => li.ReserveComplete) == true;

        /// <summary>
        /// Unlike ReserveComplete, this reads LineItems directly, so a null list throws.
        /// IsReserveForOrder is set true regardless of this object's own flag.
        /// </summary>
        public Order ToOrder(bool showOrderDetails = false)
        {
            return new Order
            {
                Id = Id,
                HolderName = HolderName,
                HolderStr = HolderStr,
                OrderNumber = OrderNumber,
                ShipQuantity = OrderQuantity,
                ReturnQuantity = ReturnQuantity,
                ReservedQuantity = LineItems.Sum(l => l.ReservedQuantity),
                ReserveComplete = LineItems.All(l => l.ReserveComplete),
                IsReserveForOrder = true,
                ShowOrderDetails = showOrderDetails
            };
        }
    }
}
