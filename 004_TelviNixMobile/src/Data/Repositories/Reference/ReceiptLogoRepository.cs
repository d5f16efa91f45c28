/*
 * Fetches the delivery receipt logo for a location from the reference database. When the location
 * has no logo of its own, it falls back to the default logo, which is stored with a null
 * LocationId. Both lookups are raw SQL run through the base single-item query helper, and each row
 * becomes a ReceiptLogo model.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class ReceiptLogoRepository(IDatabaseManager databaseManager)
        : BaseRepository<ReceiptLogoTable, ReceiptLogo>(DatabaseType.Reference, databaseManager),
            IReceiptLogoRepository
    {
        private const string LogoForLocationQuery = @"select
                                            drl.Id,
                                            drl.ConvertedLogoBase64,
                                            drl.LocationId,
                                            drl.DotsPerLine
                                        from DeliveryReceiptLogos drl
                                        where drl.LocationId = ?";

        /// <summary>
        /// The default logo is found with "is null" because "= null" never matches in SQL.
        /// </summary>
        private const string DefaultLogoQuery = @"select
                                            drl.Id,
                                            drl.ConvertedLogoBase64,
                                            drl.LocationId,
                                            drl.DotsPerLine
                                        from DeliveryReceiptLogos drl
                                        where drl.LocationId is null";

        public ReceiptLogo GetForLocation(int locationId)
        {
            // The default query runs only when the location-specific lookup returns null, so a
            // location's own logo always takes precedence over the default.
            return GetForLocationOnly(locationId) ?? GetDefaultLogo();
        }

        private ReceiptLogo GetForLocationOnly(int locationId)
        {
            // The location id binds to the single ? placeholder in the query.
            return QuerySingleItemAsModel(LogoForLocationQuery, [locationId]);
        }

        private ReceiptLogo GetDefaultLogo()
        {
            return QuerySingleItemAsModel(DefaultLogoQuery, []);
        }

        /// <summary>
        /// Only the logo data, the dots per line and the location are copied; the selected Id is
        /// not carried onto the model.
        /// </summary>
        protected override ReceiptLogo ConvertToModel(ReceiptLogoTable table)
        {
            return new ReceiptLogo
            {
                ConvertedLogoBase64 = table.ConvertedLogoBase64,
                DotsPerLine = table.DotsPerLine,
                LocationId = table.LocationId
            };
        }
    }
}
