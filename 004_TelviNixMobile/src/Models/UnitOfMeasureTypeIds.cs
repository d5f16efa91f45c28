namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerable constants for unit of measure types
    /// </summary>
    public static class UnitOfMeasureTypeIds
    {
        /// <summary>
        /// Ids of the unit types that the unit ids above fall under.
        /// </summary>
        public const int Volume = 1;
        public const int Weight = 2;
        public const int Pressure = 3;
        public const int Temperature = 4;
    }
}
