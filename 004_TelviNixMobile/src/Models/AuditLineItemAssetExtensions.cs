using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Totals over the asset rows of one audit line.
    /// </summary>
    public static class AuditLineItemAssetExtensions
    {
        public static int TotalQuantityFound(this IEnumerable<IAuditLineItemAsset> assets) => assets.Sum(a => a.FoundQuantity);

        public static int ExpectedQuantity(this IEnumerable<IAuditLineItemAsset> assets) => assets.Sum(a => a.ExpectedQuantity);

        public static int MissingQuantity(this IEnumerable<IAuditLineItemAsset> assets) => assets.Sum(a => a.MissingQuantity);

        public static int SurpriseFindQuantityFromServer(this IEnumerable<IAuditLineItemAsset> assets) => assets.Sum(a => a.SurpriseFindQuantityFromServer);

        /// <summary>
        /// Found before this action: unique assets found but not entered on it, and the not-scanned
        /// quantity the server counted.
        /// </summary>
        public static int QuantityFoundOnServer(this IEnumerable<IAuditLineItemAsset> assets) =>
            assets.OfType<AuditLineItemUniqueAsset>().Count(a => a.IsFound && !a.IsOnAction)
            + assets.OfType<AuditLineItemNotScannedAsset>().Sum(a => a.QuantityFoundOnServer);

        /// <summary>
        /// True when this action entered a unique asset that was not expected.
        /// </summary>
        public static bool HasSurpriseFindsFromAction(this IEnumerable<IAuditLineItemAsset> assets) =>
            assets.OfType<AuditLineItemUniqueAsset>().Any(a => a.IsSurpriseFind && a.IsOnAction);

        /// <summary>
        /// True when this action counted not-scanned assets beyond what was expected.
        /// </summary>
        public static bool HasUnexpectedNotScannedAssetsFromAction(this IEnumerable<IAuditLineItemAsset> assets) =>
            assets.OfType<AuditLineItemNotScannedAsset>().Any(a => a.IncludesUnexpectedNotScannedAssetsOnAction);
    }
}
