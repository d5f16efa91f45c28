namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Simple interface that represents an object that has geolocation data
    /// </summary>
    public interface ILocatable
    {
        /// <summary>
        /// Position captured when the item was entered.
        /// </summary>
        Geolocation Geolocation { get; set; }
    }
}
