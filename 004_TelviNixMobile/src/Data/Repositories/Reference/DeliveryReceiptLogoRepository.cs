/*
 * Looks up the receipt logo for a location in the reference database, falling back to the logo row
 * that has no location. GetForLocation runs the location-specific query first and runs the default
 * query only when that returns null. Both queries go through the base repository's
 * QuerySingleItemAsModel, and ConvertToModel turns each DeliveryReceiptLogoTable row into a
 * DeliveryReceiptLogo model.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class DeliveryReceiptLogoRepository : BaseRepository<DeliveryReceiptLogoTable, DeliveryReceiptLogo>
    {
        /// <summary>
        /// The ? placeholder is a positional SQLite parameter, bound to the locationId passed
        /// alongside this query.
        /// </summary>
        const string LogoForLocationQuery =
                @"select
                                            drl.Id,
                                            drl.ConvertedLogoBase64,
                                            drl.LocationId,
                                            drl.DotsPerLine
                                        from DeliveryReceiptLogos drl
                                        where drl.LocationId = ?";

        const string DefaultLogoQuery =
                @"select
                                            drl.Id,
                                            drl.ConvertedLogoBase64,
                                            drl.LocationId,
                                            drl.DotsPerLine
                                        from DeliveryReceiptLogos drl
                                        where drl.LocationId is null";

        public DeliveryReceiptLogoRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }
        public DeliveryReceiptLogo GetForLocation(int locationId)
        {
            // A location with no row of its own gets the shared default logo, and the result is
            // null only when the default query also yields null.
            return GetForLocationOnly(locationId) ?? GetDefaultLogo();
        }

        private DeliveryReceiptLogo GetForLocationOnly(int locationId)
        {
            return QuerySingleItemAsModel(LogoForLocationQuery, locationId);
        }

        private DeliveryReceiptLogo GetDefaultLogo()
        {
            return QuerySingleItemAsModel(DefaultLogoQuery);
        }

        protected override DeliveryReceiptLogo ConvertToModel(DeliveryReceiptLogoTable table)
        {
            return new DeliveryReceiptLogo
            {
                ConvertedLogoBase64 = table.ConvertedLogoBase64,
                DotsPerLine = table.DotsPerLine,
                LocationId = table.LocationId
            };
        }
    }
}
