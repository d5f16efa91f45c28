namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The screen whose RFID settings are edited, given by the key its settings are saved under.
    /// </summary>
    public class RfidScreenSettingsDetails
    {
        public string ScreenKeyName { get; set; }
    }
}
