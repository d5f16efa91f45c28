namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A tag read by an RFID reader, with the signal strength of its strongest read; the strongest
    /// tag wins when one tag is taken from many.
    /// </summary>
    public class RfidTag : Tag
    {
        public int RSSI { get; set; }
    }
}
