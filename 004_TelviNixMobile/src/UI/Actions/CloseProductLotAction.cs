/*
 * Keeps a close-product-lot action's list of eligible lots and the chosen lot in the action's
 * stored data under fixed keys, not in fields. The constructor seeds an empty list, so
 * EligibleProductLots is never null on first read. Restored state is left as it was.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
	public class CloseProductLotAction : BaseAction
	{
		private const string EligibleProductLotsStateKey = "CloseProductLot_EligibleProductLots";
		private const string SelectedProductLotStateKey = "CloseProductLot_SelectedProductLot";

		public CloseProductLotAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
		{
			InitializeIfNotSet(EligibleProductLotsStateKey, new List<ProductLotInfo>());
		}

		/// <summary>
		/// Tells the UI to label the last view's menu item as Save.
		/// </summary>
		public override bool LastViewMenuLabelIsSave => true;

		public List<ProductLotInfo> EligibleProductLots
		{
			get => GetActionData<List<ProductLotInfo>>(EligibleProductLotsStateKey);
			set => SetActionData(EligibleProductLotsStateKey, value);
		}

		public ProductLotInfo SelectedProductLot
		{
			get => GetActionData<ProductLotInfo>(SelectedProductLotStateKey);
			set => SetActionData(SelectedProductLotStateKey, value);
		}
	}
}
