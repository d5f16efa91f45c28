/*
 * Describes a price override for one order line and decides whether it applies to a given line by
 * comparing line type, product id, owner flag id and line number.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class LineItemPriceOverride
    {
        public OrderLineItemTypes LineItemType { get; set; }
        public int ProductId { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public decimal LineNumber { get; set; }
        public MonetaryAmount Amount { get; set; }
        
        [JsonIgnore]
        public bool HasPositiveValue => Amount != null && Amount.Value > 0;
        
        public bool Matches(OrderLineItem lineItem)
        {
            // A line with no product id is compared as product 0, and a missing owner flag as a
            // null id, so an override stored with those values matches it.
            return Matches(lineItem.LineItemType, lineItem.ProductId ?? 0, lineItem.OrderItemOwnerFlag?.Id, lineItem.LineNumber);
        }

        public bool Matches(OrderLineItemTypes lineItemType, int productId, int? orderItemOwnerFlagId, decimal lineNumber)
        {
            return lineItemType == LineItemType
                   && orderItemOwnerFlagId == OrderItemOwnerFlagId
                   && lineNumber == LineNumber
                   && productId == ProductId;
        }
    }
}
