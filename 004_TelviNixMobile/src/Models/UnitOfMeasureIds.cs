/*
 * Unit of measure ids as int constants covering temperature, volume, length, weight and pressure.
 */
namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerable constants for unit of measures
    /// </summary>
    public static class UnitOfMeasureIds
    {
        public const int Fahrenheit = 1;
        public const int Celsius = 2;
        public const int Liters = 3;
        public const int Meters = 4;
        public const int Kilograms = 5;
        public const int Pounds = 6;
        public const int PSI = 7;
        public const int Bar = 8;
        public const int ATM = 9;
        public const int KgCm2 = 10;
        public const int KPa = 11;
        /// <summary>
        /// Millimeters is 16; ids 12 to 15 have no constant here.
        /// </summary>
        public const int Millimeters = 16;
    }
}
