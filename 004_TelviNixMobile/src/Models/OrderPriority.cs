namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the possible priorities assignable to a given order.
    /// </summary>
    public enum OrderPriority
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid priority; lower numbers are more urgent.
        /// </summary>
        Urgent = 1,
        High = 2,
        Standard = 3,
        Low = 4
    }
}
