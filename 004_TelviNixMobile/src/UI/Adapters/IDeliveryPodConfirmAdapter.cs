/*
 * A proof-of-delivery confirm screen with an order summary, the line item grid, an optional
 * cash-received checkbox and price totals.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
	public interface IDeliveryPodConfirmAdapter : IBaseDeliveryConfirmAdapter
	{
		IOrderReviewSummaryComponentAdapter SummaryComponent { get; }

		bool ShowCashReceivedCheckbox { set; }

		Action<bool> CashReceivedChanged { set; }

		IDeliveryPodAssetGridComponentAdapter AssetGridComponent { get; }

		/// <summary>
		/// Prices come in as three preformatted strings, and HidePrices is the call that removes
		/// them.
		/// </summary>
		void ShowPrices(String totalPrice, String subTotal, String totalTax);

		void HidePrices();
	}
}
