/*
 * Holds the state shared by truck load and unload actions in the action data store rather than in
 * fields. That state is the location, the selected truck and an optional trip, each read and
 * written through keyed action data. The constructor sets the location from the session's default
 * location id and picks an initial truck only when none is stored yet. Derived actions call
 * SetTripNumberFormField before saving, so a trip number, when present, is copied into the
 * configured trip number form field.
 */
namespace TelviNix.Mobile.UI.Actions
{
    using TelviNix.Mobile.Core.Services;
    using TelviNix.Mobile.Data.Repositories.Reference;
    using TelviNix.Mobile.Extensions;
    using TelviNix.Mobile.Infrastructure;
    using TelviNix.Mobile.Infrastructure.Interfaces;
    using TelviNix.Mobile.Models;
    using TelviNix.Mobile.UI.Controllers.Options;
    using TelviNix.Mobile.UI.ViewModels;

    public abstract class LoadUnloadTruckAction : EnterAssetsAction, IActionWithTrip
    {
        #region Fields

        private readonly IFormFieldRepository formFieldRepository;

        #endregion

        #region Constructors

        protected LoadUnloadTruckAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            var sessionManager = IoC.Resolve<IPreferencesManager>();
            var locationRepository = IoC.Resolve<LocationRepository>();
            formFieldRepository = IoC.Resolve<IFormFieldRepository>();

            // The location is overwritten on every construction, unlike the truck below, which
            // keeps any value already stored.
            SetActionData(ActionDataType.Location, locationRepository.GetLocation(sessionManager.AuthenticationSession.DefaultLocationTId));
            // The truck starts as the one the home drawer shows (the inventory location, else the
            // session's truck).
            Truck ??= sessionManager.AuthenticationSession.InventoryLocation?.ConvertToTruck() ?? sessionManager.AuthenticationSession.Truck;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null when no trip is stored, which makes SetTripNumberFormField return early.
        /// </summary>
        public string TripNumber => Trip?.TripNumber;

        public Trip Trip
        {
            // The trip is keyed by a string literal rather than an ActionDataType constant, so the
            // getter and setter must use the same text.
            get => GetActionData<Trip>("LoadTruckAction_Trip");
            set => SetActionData("LoadTruckAction_Trip", value);
        }

        /// <summary>
        /// False when there is no truck; otherwise the truck's own IsValid decides.
        /// </summary>
        public bool HasValidTruck => Truck?.IsValid() ?? false;

        public Truck Truck
        {
            get => GetActionData<Truck>(ActionDataType.Truck);
            set => SetActionData(ActionDataType.Truck, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns early when there is no trip number. It also does nothing when the trip number form field
        /// is not configured, so the trip number is then not recorded.
        /// </summary>
        protected void SetTripNumberFormField()
        {
            if (TripNumber.DoesNotHaveValue())
            {
                return;
            }

            var tripNumberField = formFieldRepository.GetFormFieldFor(FormFieldIds.TripNumber);
            if (tripNumberField != null)
            {
                // HasBeenSet is marked true alongside the value, the same flag
                // AllRequiredFieldsAreCollected checks for collected values.
                var tripNumberValue = new DynamicFormFieldValue()
                {
                    Value = TripNumber,
                    HasBeenSet = true,
                };
                // Only the field definition, the value and the true flag are supplied; the
                // remaining arguments, including the owning action, are null.
                var formField = DynamicFormField.Create(tripNumberField, tripNumberValue, null, null, null, true, null, null);
                SetDynamicFormFieldValue(formField, false, false);
            }
        }

        #endregion
    }
}
