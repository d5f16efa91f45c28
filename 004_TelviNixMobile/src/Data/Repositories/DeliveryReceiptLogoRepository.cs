/*
 * Chooses the receipt logo to print for a location. GetForLocation first tries the logo assigned
 * to that location. If there is none, it falls back to the default logo, which is the row with a
 * null LocationId. Each lookup opens its own connection and builds a DeliveryReceiptLogo from the
 * base64 image, DotsPerLine and LocationId columns.
 */
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories 
{
    public class DeliveryReceiptLogoRepository 
    {
        private readonly IDatabaseManager databaseManager;

        private const string LogoForLocationQuery = @"select
                                            drl.Id,
                                            drl.ConvertedLogoBase64,
                                            drl.LocationId,
                                            drl.DotsPerLine
                                        from DeliveryReceiptLogos drl
                                        where drl.LocationId = ?";

        /// <summary>
        /// The default logo is the row whose LocationId is null, and the fallback lookup reads it.
        /// </summary>
        private const string DefaultLogoQuery = @"select
                                            drl.Id,
                                            drl.ConvertedLogoBase64,
                                            drl.LocationId,
                                            drl.DotsPerLine
                                        from DeliveryReceiptLogos drl
                                        where drl.LocationId is null";


        public DeliveryReceiptLogoRepository(IDatabaseManager databaseManager) 
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// The default logo is queried only when the location has no logo of its own. The result is
        /// null when neither a location logo nor a default logo exists.
        /// </summary>
        public DeliveryReceiptLogo GetForLocation(int locationId)
        {
            return GetForLocationOnly(locationId) ?? GetDefaultLogo();
        }

        /// <summary>
        /// SingleOrDefault gives null when the location has no logo and throws when it has more
        /// than one.
        /// </summary>
        private DeliveryReceiptLogo GetForLocationOnly(int locationId)
        {
            using (var db = databaseManager.ConnectionFor<DeliveryReceiptLogoTable>())
            {
                return db.Query<DeliveryReceiptLogoTable>(LogoForLocationQuery, locationId).Select(l =>
                    new DeliveryReceiptLogo
                    {
                        ConvertedLogoBase64 = l.ConvertedLogoBase64,
                        DotsPerLine = l.DotsPerLine,
                        LocationId = l.LocationId
                    }).SingleOrDefault();
            }
        }

        /// <summary>
        /// This also throws if more than one row has a null LocationId.
        /// </summary>
        private DeliveryReceiptLogo GetDefaultLogo()
        {
            using (var db = databaseManager.ConnectionFor<DeliveryReceiptLogoTable>())
            {
                return db.Query<DeliveryReceiptLogoTable>(DefaultLogoQuery).Select(l =>
                    new DeliveryReceiptLogo
                    {
                        ConvertedLogoBase64 = l.ConvertedLogoBase64,
                        DotsPerLine = l.DotsPerLine,
                        LocationId = l.LocationId
                    }).SingleOrDefault();
            }
        }
    }
}
