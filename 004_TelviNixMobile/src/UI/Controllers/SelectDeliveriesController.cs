/*
 * Step where the user picks one or more eligible deliveries for an action. InitializeAsync fills
 * the view with the action's instructions, an optional warning about unsigned deferred deliveries,
 * and the eligible deliveries, newest first. Each pick is checked by
 * ValidateAndHandleDeliverySelection, which copies the adapter's selection to the action and saves
 * crash recovery. Continuing needs at least one selected delivery.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectDeliveriesController : BaseActionController<ISelectDeliveriesAdapter, IActionWithDeliverySelection, SelectDeliveriesController>
    {
        private readonly DeferredActionCache deferredActionCache;

        public SelectDeliveriesController(ISelectDeliveriesAdapter adapter) : base(adapter)
        {
            this.deferredActionCache = IoC.Resolve<DeferredActionCache>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.WarningMessage = Action.ShowDeferredActionsWarning ? GetDeferredActionsWarning() : null;
            Adapter.Instructions = Action.Instructions;
            Adapter.ValidateAndHandleDeliverySelection = ValidateAndHandleDeliverySelection;
            Adapter.AllowMultipleDeliverySelections = Action.AllowMultipleDeliverySelections;

            Adapter.CanContinue = false;

            // A null list from the action is shown as an empty list.
            var deliveries = Action.EligibleDeliveries ?? new List<IDeliverySummary>();

            // A missing PrintedDate counts as the current time, so unprinted deliveries sort ahead
            // of ones printed earlier.
            Adapter.EligibleDeliveries = deliveries.OrderByDescending(da => da.PrintedDate ?? DateTime.Now).ToList();
            Validate();
        }

        private string GetDeferredActionsWarning()
        {
            // Example: 0 cached actions gives no warning, 1 gives the singular text, and 3 gives
            // the plural text formatted with 3.
            return deferredActionCache.Load().Count() switch
            {
                0 => null,
                1 => LocalizableStrings.OneUnsignedDeliveryWarning,
                var i => LocalizableStrings.X0UnsignedDeliveriesWarning.FormatUsing(i),
            };
        }

        private async Task<bool> ValidateAndHandleDeliverySelection(IDeliverySummary deliveryAction)
        {
            var validationResult = Action.ValidateDeliverySelection(deliveryAction);
            if (validationResult.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(validationResult.ErrorMessage, LocalizableStrings.InvalidSelectionTitle);
                // Returns false after showing the error; the action's selection is left unchanged.
                return false;
            }

            // Copies the adapter's whole selection, not just the delivery passed in.
            Action.SelectedDeliveries = Adapter.SelectedDeliveries.ToList();

            SaveCrashRecovery(null);

            Validate();
            return true;
        }

        private void Validate()
        {
            Adapter.CanContinue = Adapter.SelectedDeliveries.Any();
        }
    }
}
