/*
 * Modal dialog that collects a final pressure and a fill temperature for a product code,
 * pre-filled from the options, and returns them as a FinalProductCodeReadingsResult. Each
 * measurement component reports changes to a handler that stores the value in a field and
 * recomputes EnableDone, which is true only while both readings are non-null. Done hands the
 * stored pair to SuccessAndDismiss. Cancel dismisses the keyboard and then cancels the modal.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CollectFinalProductCodeReadingsController : BaseModalController<ICollectFinalProductCodeReadingsAdapter, CollectFinalProductCodeReadingsController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly FinalProductCodeReadingOptions options;
        
        private CollectMeasurementComponentController finalPressure;
        private CollectMeasurementComponentController fillTemperature;

        private Measurement pressureMeasurement;
        private Measurement temperatureMeasurement;

        public CollectFinalProductCodeReadingsController(ICollectFinalProductCodeReadingsAdapter adapter,
            FinalProductCodeReadingOptions options)
            : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            this.options = options;
        }

        /// <summary>
        /// Entry point that only constructs the controller; the new instance is not stored here.
        /// </summary>
        public static void Create(ICollectFinalProductCodeReadingsAdapter adapter, FinalProductCodeReadingOptions options)
        {
            _ = (new CollectFinalProductCodeReadingsController(adapter, options));
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleFinalReadings;

            Adapter.Done = Done;
            Adapter.Cancel = Cancel;

            // Starts disabled; the Validate call at the end of this method sets the real state.
            Adapter.EnableDone = false;

            Adapter.ProductCode = options.ProductCode;
            Adapter.Capacity = options.Capacity;

            // Whether a unit can be chosen follows the device's EnableUnitsOfMeasure setting, and
            // the same applies to temperature below.
            var finalPressureOptions = CollectMeasurementOptions.Pressure(deviceConfig.EnableUnitsOfMeasure);
            finalPressure = new CollectMeasurementComponentController(Adapter.FinalPressure, Adapter,
                finalPressureOptions, null)
            {
                MeasurementChanged = PressureEntered,
                Measurement = options.FinalPressure
            };

            var fillTemperatureOptions = CollectMeasurementOptions.Temperature(deviceConfig.EnableUnitsOfMeasure);
            fillTemperature = new CollectMeasurementComponentController(Adapter.FillTemperature, Adapter,
                fillTemperatureOptions, null)
            {
                MeasurementChanged = TemperatureEntered,
                Measurement = options.FillTemperature
            };

            // The fields mirror the pre-filled options, so Validate and Done see those readings
            // even if the user edits neither one.
            pressureMeasurement = options.FinalPressure;
            temperatureMeasurement = options.FillTemperature;

            Validate();
        }

        private void PressureEntered(Measurement measurement)
        {
            pressureMeasurement = measurement;
            Validate();
        }

        private void TemperatureEntered(Measurement measurement)
        {
            temperatureMeasurement = measurement;
            Validate();
        }

        private void Validate()
        {
            // For example, options with a pressure but no temperature keep Done disabled until a
            // temperature is entered. Clearing either reading to null disables Done again.
            Adapter.EnableDone = this.pressureMeasurement != null && temperatureMeasurement != null;
        }

        private void Cancel()
        {
            // The keyboard is dismissed before the modal is cancelled.
            Adapter.DismissKeyboard();
            Adapter.CancelAndDismiss();
        }

        private void Done()
        {
            // Returns the latest values, which are the original option readings for any field the
            // user did not change.
            Adapter.SuccessAndDismiss(new FinalProductCodeReadingsResult
            {
                FinalPressure = this.pressureMeasurement,
                FillTemperature = this.temperatureMeasurement
            });
        }
    }

    /// <summary>
    /// Result passed to SuccessAndDismiss by Done. Both readings are non-null when Done is enabled.
    /// </summary>
    public class FinalProductCodeReadingsResult
    {
        public Measurement FinalPressure { get; set; }

        public Measurement FillTemperature { get; set; }
    }
}
