namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the different unit of measures for Distance variables
    /// </summary>
    public enum DistanceUnitOfMeasures
    {
        /// <summary>
        /// 0 is Miles, so an unset value reads as miles.
        /// </summary>
        Miles = 0,
        Kilometers = 1
    }
}
