/*
 * Fills in prices on an order's line items. First it takes a single currency for the whole batch:
 * the first line item with a currency, or else the configured default. Then, for each item, it
 * looks up a trip product price when the item has no unit price yet. After that it applies the
 * first matching override that has a positive value. The repository lookup is keyed by line item
 * type, and it is limited by the device setting for how many days back trip pricing counts.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Data.Repositories.Live;

namespace TelviNix.Mobile.UI.Actions
{
	public class OrderLineItemPricingService
	{
		private readonly DeviceConfig deviceConfig;
		private readonly ITripProductPriceRepository priceRepository;
		private readonly Currency defaultCurrency = CurrencyConfiguration.OrderCurrencies.DefaultCurrency;

		public OrderLineItemPricingService(IDeviceConfigManager deviceConfigManager, ITripProductPriceRepository priceRepository)
		{
			this.deviceConfig = deviceConfigManager.Current;
			this.priceRepository = priceRepository;
		}

		/// <summary>
		/// When creating the active <see cref="Order"/>, try to assign a unit price.
		///
		///     If a <see cref="TripProductPrice"/> exists, it will be used, otherwise leave line item price as whatever it was.
		/// </summary>
		public void AssignPricesToLineItems(Order order, List<OrderLineItem> lineItems, List<LineItemPriceOverride> unitPriceOverrides)
		{
			// Example: if the items' currencies are null, "EUR" and "USD", then "EUR" is used for
			// every item, and the "USD" item is rewritten to "EUR" when it gets a price or an
			// override.
			string currency = lineItems.FirstOrDefault(l => l.Currency.HasValue())?.Currency ?? defaultCurrency.IsoSymbol;

			// The loop runs over an array snapshot of the items.
			foreach (var lineItem in lineItems.ToArray())
			{
				TrySetUnitPrice(order, lineItem, currency, deviceConfig.DaysInPastTripPricingIsEligibleToSendToDevices);
				TrySetUnitPriceOverride(lineItem, unitPriceOverrides, currency);
			}
		}

		private void TrySetUnitPrice(Order order, OrderLineItem lineItem, string currency, int daysInPastTripPricingIsEligibleToSendToDevices)
		{
			// An existing unit price is never replaced, so prices that were already set survive a
			// second call.
			if (lineItem.UnitPrice != null)
			{
				return;
			}

			// Each line type passes only its own product code id, in its own argument position.
			// Any other type gets no lookup.
			TripProductPrice? newPrice = lineItem.LineItemType switch
			{
				OrderLineItemTypes.Asset => priceRepository.GetPrice(currency, order, lineItem.ProductCode.Id, null, null, daysInPastTripPricingIsEligibleToSendToDevices),
				OrderLineItemTypes.HardGood => priceRepository.GetPrice(currency, order, null, lineItem.HardGoodProductCode.Id, null, daysInPastTripPricingIsEligibleToSendToDevices),
				OrderLineItemTypes.ServiceItem => priceRepository.GetPrice(currency, order, null, null, lineItem.ServiceProductCode.Id, daysInPastTripPricingIsEligibleToSendToDevices),
				_ => null
			};

			if (newPrice != null)
			{
				lineItem.UnitOfMeasureId = newPrice.UnitOfMeasureId;
				lineItem.Currency = currency ?? newPrice.Currency;
				lineItem.UnitPrice = newPrice.Price;
				lineItem.TaxRate = newPrice.TaxRate;
			}
		}

		private static void TrySetUnitPriceOverride(OrderLineItem lineItem, List<LineItemPriceOverride> unitPriceOverrides, string? currency)
		{
			// Only the first matching override counts. It is applied whether or not a repository
			// price was found, and it sets UnitPriceOverride, not UnitPrice.
			var priceOverride = unitPriceOverrides.FirstOrDefault(o => o.Matches(lineItem));
			// Might be same value already. Don't worry about that.
			if (priceOverride?.HasPositiveValue == true)
			{
				lineItem.UnitPriceOverride = priceOverride.Amount.Value;
				lineItem.Currency = currency ?? priceOverride.Amount.Currency?.IsoSymbol;
			}
		}
	}
}
