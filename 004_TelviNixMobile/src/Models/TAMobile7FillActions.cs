namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the valid options for Fill Action types in Mobile 7.0+
    /// </summary>
    public enum TAMobile7FillActions
    {
        /// <summary>
        /// Fill mode, either a normal fill or a rack fill.
        /// </summary>
        NormalFill = 0,
        RackFill = 1
    }
}
