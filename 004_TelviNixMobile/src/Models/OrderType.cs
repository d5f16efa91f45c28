/*
 * Defines the two order types, Delivery and Branch, each with a localized name. The static getters
 * and AllTypes build fresh objects on every access.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    public class OrderType
    {
        public OrderTypeId Id { get; set; }

        public string Name { get; set; }

        public static OrderType Delivery
        {
            // Each read returns a new instance, so two reads are never reference-equal; compare by
            // Id or use IsDelivery/IsBranch.
            get { return new OrderType { Id = OrderTypeId.Delivery, Name = LocalizableStrings.OrderTypeDelivery }; }
        }

        public static OrderType Branch
        {
            get { return new OrderType { Id = OrderTypeId.Branch, Name = LocalizableStrings.OrderTypeBranchTransfer }; }
        }

        [JsonIgnore]
        public bool IsDelivery => Id == OrderTypeId.Delivery;

        [JsonIgnore]
        public bool IsBranch => Id == OrderTypeId.Branch;

        public static List<OrderType> AllTypes
        {
            get
            {
                return new List<OrderType>
                {
                    Delivery,
                    Branch
                };
            }
        }
    }
}
