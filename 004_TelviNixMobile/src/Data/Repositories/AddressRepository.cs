/*
 * Loads one Addresses row by id and copies it into the Address model. The copy step is the public
 * CreateAddress method, so callers that already hold an AddressTable row can reuse the same
 * conversion.
 */
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class AddressRepository
    {
        private readonly IDatabaseManager databaseManager;

        public AddressRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public Address Get(int addressId)
        {
            using (var connection = databaseManager.ConnectionFor<AddressTable>())
            {
                // ToList runs the filtered query while the connection is still open, so
                // CreateAddress then works in memory. SingleOrDefault returns null when no row has
                // the id and throws when several rows share it.
                return connection.Table<AddressTable>()
                    .Where(a => a.Id == addressId)
                    .ToList()
                    .Select(CreateAddress)
                    .SingleOrDefault();
            }
        }

        /// <summary>
        /// Only the text fields are copied. Id, Latitude and Longitude do not reach the model.
        /// </summary>
        public Address CreateAddress(AddressTable addressTable)
        {
            return new Address
            {
                Address1 = addressTable.Address1,
                Address2 = addressTable.Address2,
                Address3 = addressTable.Address3,
                City = addressTable.City,
                State = addressTable.State,
                Zip = addressTable.Zip,
                Country = addressTable.Country,
                Footer = addressTable.Footer
            };
        }
    }
}
