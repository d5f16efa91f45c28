namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the possible types of Data Types for Custom Fields, Dynamic Form Fields and Custom Asset Info fields.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// DateOnly is 10, leaving a gap after 6, so the values must not be renumbered.
        /// </summary>
        Unknown = 0,
        String = 1,
        Integer = 2,
        Date = 3,
        Decimal = 4,
        Boolean = 5,
        OptionList = 6,
        DateOnly = 10
    }
}
