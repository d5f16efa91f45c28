namespace TelviNix.RestApi.Interface.Models.References
{
    /// <summary>
    /// A postal address as sent to the server.
    /// </summary>
    public class AddressWithGeolocation
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }
}
