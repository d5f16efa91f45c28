/*
 * Shows the selected line items of the current truck-load inventory action in a details grid, with
 * totals and a warning for negative quantities. The constructor takes the action from
 * AppData.CurrentAction, and every later step reads from it. InitializeAsync wires the adapter
 * callbacks, then fills the grid, title and totals, and then validates. Amending opens a modal. If
 * the user accepts, the processor rebuilds the action's line items and the view is dismissed.
 */
using TelviNix.Mobile.Core.Processors;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using System.Globalization;

namespace TelviNix.Mobile.UI.Controllers
{
	public class TruckLoadInventoryDetailsController : BaseModalController<ITruckLoadInventoryDetailsAdapter, TruckLoadInventoryDetailsController>
	{
		private readonly INavigationProvider navigationProvider;
		private readonly NumberFormatInfo numberFormatInfo;
		private readonly TruckLoadInventoryLineItemProcessor inventoryItemProcessor;
		private readonly string formatString;
		private readonly TruckLoadInventoryAction action;

		/// <summary>
		/// This filter is re-evaluated on every access, so the grid, the totals and the warning
		/// always reflect the current Selected flags of action.LineItems.
		/// </summary>
		IEnumerable<TruckLoadInventoryLineItem> SelectedLineItems => action.LineItems.Where(li => li.Selected);

		public TruckLoadInventoryDetailsController( ITruckLoadInventoryDetailsAdapter adapter )
			: base( adapter )
		{
			navigationProvider = IoC.Resolve< INavigationProvider >();
			inventoryItemProcessor = new TruckLoadInventoryLineItemProcessor();
			var deviceConfig = IoC.Resolve< IDeviceConfigManager >().Current;
			// The device's hard-good precision sets the number of decimals: a precision of 2 gives
			// "N2", so 1234.5 formats as "1,234.50" under an en-US culture.
			formatString = "N" + deviceConfig.MaxHardGoodQuantityPrecision;
			numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;

			action = AppData.CurrentAction as TruckLoadInventoryAction;
		}

		public static void Create( ITruckLoadInventoryDetailsAdapter adapter )
		{
			new TruckLoadInventoryDetailsController( adapter );
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			Adapter.AmendLineItemAsync = AmendLineItemAsync;
			Adapter.Cancel = Cancel;
			Adapter.Done = Done;

			Adapter.TruckLoadInventoryDetailsGridComponentAdapter.LineItems = SelectedLineItems;

			Adapter.ViewTitle = SelectedLineItems.FirstOrDefault()?.ProductCodeName ?? LocalizableStrings.UnknownProductCodeViewTitle;

			UpdateDetailsGrid();
			Validate();
		}

		private void Validate()
		{
			// Amended line items are exempt from the warning, and assigning null clears it.
			Adapter.WarningMessage = SelectedLineItems.Any( li => li.QuantityOnTruck < 0 && !li.AmendedLineItem ) 
				? LocalizableStrings.TruckInventoryNegativeQtyWarning 
				: null;
		}

		private async Task AmendLineItemAsync()
		{
			// The start and end times bracket the modal, and the reason is stored even when the
			// amendment is declined.
			action.AmendStartDate = DateTime.UtcNow;

			var (lineItem, amendReason, accepted) = await navigationProvider.ShowModalAsync< (TruckLoadAmendLineItem, string, bool) >( Adapter, MobileViews.AmendTruckInventory, (IControllerOptions)null, action.TruckLoadAmendLineItem );

			action.AmendEndDate = DateTime.UtcNow;
			action.AmendReason = amendReason;

			if (accepted)
			{
				action.LineItems = inventoryItemProcessor.InsertAmendItemForActionLineItems( action.LineItems, lineItem );

				Done();
			}
		}

		private void UpdateDetailsGrid()
		{
			// The tagged and not-scanned totals are truncated to int before formatting, so 2.7
			// shows as "2.00" under N2. The hard-goods total and the grand total keep their
			// fractions.
			Adapter.TruckLoadInventoryDetailsGridComponentAdapter.TotalTagged = ((int)SelectedLineItems.Where( li => li.IsTagged ).Sum( li => li.QuantityOnTruck )).ToString( formatString, numberFormatInfo );
			Adapter.TruckLoadInventoryDetailsGridComponentAdapter.TotalNotScanned = ((int)SelectedLineItems.Where( li => li.IsNotScanned ).Sum( li => li.QuantityOnTruck )).ToString( formatString, numberFormatInfo );
			var hardGoodsTotal = SelectedLineItems.Where( li => li.IsHardGood ).Sum( li => li.QuantityOnTruck );
			Adapter.TruckLoadInventoryDetailsGridComponentAdapter.TotalHardGoods = hardGoodsTotal.ToString( formatString, numberFormatInfo );
			var grandTotal = SelectedLineItems.Sum( li => li.QuantityOnTruck );
			Adapter.TruckLoadInventoryDetailsGridComponentAdapter.GrandTotal = grandTotal.ToString( formatString, numberFormatInfo );
		}

		private void Done()
		{
			Adapter.CancelAndDismiss();
		}

		private void Cancel()
		{
			Adapter.CancelAndDismiss();
		}
	}
}
