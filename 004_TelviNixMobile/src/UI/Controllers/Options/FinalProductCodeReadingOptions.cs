/*
 * Passes a product code, a capacity, and two measurements (final pressure and fill temperature)
 * into a controller as plain values.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class FinalProductCodeReadingOptions : IControllerOptions
    {
        public string ProductCode { get; set; }
        public string Capacity { get; set; }
        public Measurement FinalPressure { get; set; }
        public Measurement FillTemperature { get; set; }
    }
}
