/*
 * Matches hard-good entries to an order's hard-goods line items and appends a new line item for
 * each entry that matches none. An entry matches a line when product code id, owner flag id and
 * line number are all equal, and a null owner flag matches only a null one. The items list is
 * changed in place.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class BaseOrderLineItemMatchingService
{
	private readonly IOrderItemOwnerFlagRepository ownerFlagRepository;

	public BaseOrderLineItemMatchingService(IOrderItemOwnerFlagRepository ownerFlagRepository)
	{
		this.ownerFlagRepository = ownerFlagRepository;
	}

	public void RelateHardGoodsToLineItems(List<OrderLineItem> items, List<HardGoodEntry> hardGoods)
	{
		items.Each(i =>
		{
			if (!i.IsHardGoodsLineItem)
			{
				return;
			}

			// The query is lazy and runs once for Sum and once for the notes. For example, two
			// matching entries with quantities 3 and 2 give 5, with notes from the first. No match
			// gives 0 and null notes.
			var matchingHardGoods = hardGoods.Where(hg => hg.HardGoodProductCodeId == i.HardGoodProductCode.Id && hg.OrderItemOwnerFlagId == i.OrderItemOwnerFlag?.Id && hg.LineNumber == i.LineNumber);
			i.ActualHardGoodShipQuantity = matchingHardGoods.Sum(hg => hg.Quantity);
			i.Notes = matchingHardGoods.Select(hg => hg.Notes).FirstOrDefault();
		});

		// This repeats the three-key test from the entry's side, and each unmatched entry becomes
		// its own line item, so two unmatched entries with equal keys give two lines.
		var unrelatedHardGoodLineItems = hardGoods
			.Where(hg => items.None(i => i.IsHardGoodsLineItem && i.HardGoodProductCode.Id == hg.HardGoodProductCodeId && i.OrderItemOwnerFlag?.Id == hg.OrderItemOwnerFlagId && i.LineNumber == hg.LineNumber))
			.Select(hg => new OrderLineItem
			{
				HardGoodProductCode = hg.HardGoodProductCode,
				ActualHardGoodShipQuantity = hg.Quantity,
				OrderItemOwnerFlag = GetOrderItemOwnerFlag(hg.OrderItemOwnerFlagId),
				LineNumber = hg.LineNumber,
				Notes = hg.Notes
			})
			.ToList();

		// The new lines are appended after matching, so the loop above never processes them.
		items.AddRange(unrelatedHardGoodLineItems);
	}

	private OrderItemOwnerFlag GetOrderItemOwnerFlag(int? orderItemOwnerFlagId) => orderItemOwnerFlagId == null ? null : ownerFlagRepository.Get(orderItemOwnerFlagId.Value);
}
