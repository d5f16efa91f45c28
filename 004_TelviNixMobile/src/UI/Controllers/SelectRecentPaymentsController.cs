/*
 * Lets the user select recently completed payments and passes them to the recent-payments action
 * when continuing. The list is sorted and headed by instructions that depend on how long the
 * device config keeps completed payments. Each selection change revalidates and saves
 * crash-recovery state, and continue is enabled only when at least one payment is selected.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectRecentPaymentsController : BaseActionController<ISelectRecentPaymentsAdapter, RecentPaymentsAction, SelectRecentPaymentsController>
    {
        private readonly DeviceConfig deviceConfig;

        public SelectRecentPaymentsController(ISelectRecentPaymentsAdapter adapter) : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // A missing payment list is treated as empty.
            var eligiblePayments = Action.EligiblePayments ?? new List<CompletedPayment>();
            Adapter.EligiblePayments = eligiblePayments
                .OrderBy(cp => cp.TripNumber)
                .ThenByDescending(cp => cp.Finished)
                .ToList();
            Adapter.Instructions = GetInstructions(eligiblePayments);
            Adapter.OnSelectionChanged = OnSelectionChanged;
            Validate();
        }

        private MessageWithDetails GetInstructions(List<CompletedPayment> eligiblePayments)
        {
            var hoursToKeep = deviceConfig.HoursToStoreCompletedPayments;
            // A retention under one hour means nothing is stored, so only that notice is shown,
            // with no retention details.
            if (hoursToKeep < 1) return new (LocalizableStrings.YourOrganizationDoesNotStoreCompletedPayments);
            var message = eligiblePayments.HasItems() ? LocalizableStrings.SelectRecentPayments : LocalizableStrings.ThereAreNoRecentPayments;
            return new(message, RetentionDetails(hoursToKeep));
        }

        /// <summary>
        /// How long payments are kept: one hour has its own wording; other counts are formatted into
        /// the message, such as "24" hours.
        /// </summary>
        internal static string RetentionDetails(int hoursToKeep) =>
            hoursToKeep == 1 ? LocalizableStrings.YourOrganizationRetainsPaymentsForOneHour : LocalizableStrings.YourOrganizationRetainsPaymentsForX0Hours.FormatUsing(hoursToKeep.ToCultureString());

        protected override void BeforeNext()
        {
            base.BeforeNext();
            // The adapter's selection is copied onto the action just before moving on.
            Action.SelectedPayments = Adapter.SelectedPayments;
        }

        private void OnSelectionChanged()
        {
            Validate();
            // Saved after each change so the current selection can be restored after a crash.
            SaveCrashRecovery();
        }

        private void Validate()
        {
            Adapter.CanContinue = Adapter.SelectedPayments.Any();
        }
    }
}
