namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The common carrier entered for a delivery, with the tracking number rule of the carrier so
    /// that it applies again when the entry is edited.
    /// </summary>
    public class CarrierResult
    {
        public Carrier Carrier { get; set; }
        public string ValidationPattern { get; set; }
        public string ValidationMessage { get; set; }
    }
}
