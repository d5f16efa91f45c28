namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes
{
    /// <summary>
    /// Carries only the MId that identifies the location.
    /// </summary>
    public class VerifiedOrderLocation
    {
        /// <summary>
        /// EnteredLocation.MId
        /// </summary>
        public string MId { get; set; }
    }
}
