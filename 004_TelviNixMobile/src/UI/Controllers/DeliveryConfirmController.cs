/*
 * Sets up the delivery confirmation screen: a purchase order input bound to the action's data,
 * plus a summary of order number, customer, ship count and return count. A flag guards the
 * one-time setup, while RefreshAsync re-reads the purchase order from the action and validates
 * again.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class DeliveryConfirmController : BaseDeliveryConfirmController<IDeliveryConfirmAdapter, DeliveryConfirmController>
    {
        private bool initialized;
        private Input<string> purchaseOrderNumberInput;

        public DeliveryConfirmController(IDeliveryConfirmAdapter adapter) : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
			await base.InitializeAsync();

            // Base initialization runs on every call, but the input and summary are built only on
            // the first.
            if (initialized)
            {
                return;
            }
			initialized = true;

            // The input starts from the stored purchase order and writes each edit straight back
            // into the action data.
            purchaseOrderNumberInput = new Input<string>(
                Action.GetActionData<string>(Actions.ActionDataType.PurchaseOrder),
                s =>
                {
                    Action.SetActionData(Actions.ActionDataType.PurchaseOrder, s);
                });
            Adapter.PurchaseOrderNumber = purchaseOrderNumberInput;

            Adapter.SummaryComponent.OrderNumber = Action.GetActionData<ScannedItem>(Actions.ActionDataType.OrderNumber).TagValueOrDefault();
            Adapter.SummaryComponent.CustomerMId = Action.Holder.MId;
            Adapter.SummaryComponent.ShowShips = Action.EntryMode.CanShip();
            Adapter.SummaryComponent.ReturnCount = Action.ReturnCountString;
            // Ship count exists only on delivery actions, so other action types leave it unset.
            if (Action is Actions.BaseDeliveryAction a) 
            {
                Adapter.SummaryComponent.ShipCount = a.ShipCountString;
            }

            Validate();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            // Resyncs the input with whatever purchase order the action holds now.
            purchaseOrderNumberInput.Value = Action.GetActionData<string>(Actions.ActionDataType.PurchaseOrder);
            Validate();
        }
    }
}
