/*
 * Drives the screen where the user picks an order type for the order being built, keeping the
 * choice on the shared action and the adapter's continue flag in step with it. Initialization
 * fills the adapter and restores any earlier choice. Each selection revalidates and saves
 * crash-recovery state, and moving on is blocked until a type is set.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions.Domain;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CreateOrderSelectTypeController : BaseActionController<ICreateOrderSelectTypeAdapter, CreateOrderAction, CreateOrderSelectTypeController>
    {
        public CreateOrderSelectTypeController(ICreateOrderSelectTypeAdapter adapter)
            : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.OrderTypes = OrderType.AllTypes;
            Adapter.OrderTypeSelected = OrderTypeSelected;
            Adapter.OrderTypeHeader = LocalizableStrings.CreateOrderSelectTypeHeader;

            if (Action.OrderType != null)
            {
                Adapter.SelectedOrderType = Action.OrderType;
            }

            Validate();
        }

        private void Validate()
        {
            Adapter.CanContinue = IsValid();
        }

        private void OrderTypeSelected(OrderType orderType)
        {
            // The type is stored on the action first so that Validate and the crash-recovery save
            // both see the new value.
            Action.OrderType = orderType;

            Validate();
            SaveCrashRecovery(null);
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // This check runs first, so Action.OrderType is known to be non-null before IsBranch
            // is read below.
            if (!IsValid())
            {
                return false;
            }

            // Prompt user to remove returns if the selected order type is a branch order
            if (Action.OrderItems.ReturnQuantity() > 0 && Action.OrderType.IsBranch)
            {
                return await OrderItemRemover.RemoveAllReturns(Adapter, Action);
            }

            return true;
        }

        private bool IsValid()
        {
            return Action.OrderType != null;
        }
    }
}
