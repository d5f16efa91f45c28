/*
 * Row mapping for the Addresses table. AddressRepository.Get filters it by Id and copies the text
 * fields into the Address model.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Addresses")]
    public class AddressTable
    {
        public int Id { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Footer { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so a row may carry no coordinates.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }
}
