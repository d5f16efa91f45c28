/*
 * Lets the user pick or clear an expiration date in a modal and returns it as UTC with a flag
 * telling whether it differs from the starting value. Each change to the date input marks the
 * entered value as local time, converts it to UTC with the device time zone captured at
 * construction, and writes the local value back to the input. Done reports the result and
 * dismisses the modal. Cancel only dismisses it. The Done button is enabled only while the input
 * holds a date.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public partial class SetExpirationDateController : BaseModalController<ISetExpirationDateAdapter, SetExpirationDateController>
	{
        /// <summary>
        /// If writing expirationDateInput.Value calls the change handler again, the nested call
        /// only validates and returns.
        /// </summary>
        private bool isUpdating = false;
		private Input<DateTime?> expirationDateInput;
        private DateTime? expirationDate;
        private readonly DateTime? initialExpirationDate;
        private readonly TimeZoneInfo deviceTimeZone;
        /// <summary>
        /// Written only by the change handler, so it holds default(DateTime) until the date is
        /// first changed or cleared.
        /// </summary>
        private DateTime expirationDateUtc;

        /// <summary>
        /// Nullable DateTime equality compares ticks and ignores Kind, so re-entering the starting
        /// clock time counts as not updated.
        /// </summary>
        private bool WasUpdated => expirationDate != initialExpirationDate;

        public SetExpirationDateController(ISetExpirationDateAdapter adapter, SetExpirationDateOptions options)
            : base(adapter) 
        {
            expirationDate = options.ExpirationDate;
            initialExpirationDate = options.ExpirationDate;
            deviceTimeZone = TimeZoneInfo.Local;
        }

        protected override async Task InitializeAsync()
		{
			expirationDateInput = new Input<DateTime?>(expirationDate, ExpirationDateValueChanged);
            
            Adapter.ExpirationDate = expirationDateInput;
            Adapter.Cancel = Cancel;
            Adapter.Done = Done;
        }

        public static void Create(ISetExpirationDateAdapter adapter, SetExpirationDateOptions options)
        {
            // Builds the controller and discards the reference to it.
            _ = new SetExpirationDateController(adapter, options);
        }

        private void ExpirationDateValueChanged(DateTime? newDate)
        {
            // Runs before the re-entry check, so the Done state tracks every value written to the
            // input.
            Validate();

            if (isUpdating)
            {
                return;
            }

            isUpdating = true;

            if (newDate is not null)
            {
                // SpecifyKind keeps the clock value and only marks it as local. With the device at
                // UTC+2, 10:00 entered converts to 08:00 UTC.
                var specifiedLocalDate = DateTime.SpecifyKind(newDate.Value, DateTimeKind.Local);
                expirationDateUtc = TimeZoneInfo.ConvertTimeToUtc(specifiedLocalDate, deviceTimeZone);
                expirationDateInput.Value = specifiedLocalDate;
                // expirationDate keeps the local value, matching the input, so WasUpdated compares
                // local time with the initial one.
                expirationDate = specifiedLocalDate;
            }
            else
            {
                // Clearing the date resets expirationDateUtc to its default and expirationDate to
                // null.
                expirationDateUtc = default;
                expirationDate = null;
                expirationDateInput.Value = null;
            }

            isUpdating = false;
        }

        private void Done()
		{
            // Sends the UTC value computed by the last change, not the local value shown in the
            // input.
            var expirationResult = new ExpirationDateResult
            {
                ExpirationDateUtc = expirationDateUtc,
                WasUpdated = WasUpdated
            };

            Adapter.SuccessAndDismiss(expirationResult);
		}

		private DateTime? EnteredExpirationDate => expirationDateInput?.Value;

		/// <summary>
		/// Done is offered only while a date is entered.
		/// </summary>
		private void Validate()
		{
			Adapter.EnableDone = EnteredExpirationDate.HasValue;
		}

		private void Cancel()
		{
			Adapter.CancelAndDismiss();
		}
	}
}
