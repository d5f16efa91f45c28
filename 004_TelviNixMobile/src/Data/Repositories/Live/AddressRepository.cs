/*
 * Reads single address rows from the live database by id and turns each stored row into an Address
 * model through the base repository's lookup and the ConvertToModel override below.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AddressRepository : BaseRepository<AddressTable, Address>
    {
        public AddressRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// Filters on the row Id and lets the base class pick the single match, which then goes
        /// through ConvertToModel.
        /// </summary>
        public Address Get(int addressId)
        {
            return GetSingleItemAsModel(a => a.Id == addressId);
        }

        /// <summary>
        /// Invoked for each row the base class reads; copies the three address lines, city, state,
        /// zip, country, footer and the coordinates.
        /// </summary>
        protected override Address ConvertToModel(AddressTable table)
        {
            return new Address
            {
                Address1 = table.Address1,
                Address2 = table.Address2,
                Address3 = table.Address3,
                City = table.City,
                State = table.State,
                Zip = table.Zip,
                Country = table.Country,
                Footer = table.Footer,
                Latitude = table.Latitude,
                Longitude = table.Longitude
            };
        }
    }
}
