namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents the valid options for the app to use to launch the default Location app with a specified address.
    /// </summary>
    public enum DefaultAddressApp
    {
        /// <summary>
        /// Default maps app (Apple Maps on iOS, Google Maps on Android)
        /// </summary>
        Default = 0,

        /// <summary>
        /// Full address - recommended for the CoPilot app, but could be used on other apps.
        /// </summary>
        CoPilotFullAddress = 1,

        /// <summary>
        /// Address fields, which can be re-assigned to custom names - recommended for CoPilot but could be used on other apps.
        /// </summary>
        CoPilotAddressFields = 2
    }
}
