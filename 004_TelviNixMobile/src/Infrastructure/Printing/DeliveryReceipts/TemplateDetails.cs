/*
 * Records, once at construction, what a delivery receipt template needs for asset identifiers: the
 * formatter to use and the length of the longest asset tag on the action. The bulk-delivery flag
 * and the processed product code ids stay settable so callers can fill them in while building the
 * receipt.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts
{
    public class TemplateDetails
    {
        public IFormatIdentifiers FormatIdentifier { get; }

        public bool HasBulkDeliveriesTag { get; set; }

        public int LongestAssetIdentifierLength { get; }

        public List<int> ProductCodeIdsProcessed { get; set; } = new List<int>();

        public TemplateDetails(BaseDeliveryAction action, IFormatIdentifiers formatIdentifiers)
        {
            FormatIdentifier = formatIdentifiers;
            LongestAssetIdentifierLength = GetLongestAssetIdentifierLength(action);
        }

        private static int GetLongestAssetIdentifierLength(BaseDeliveryAction action)
        {
            // A null asset list is treated as empty. The early return is needed because Max throws
            // on an empty sequence. Example: tags of lengths 6 and 9 plus one entry without a tag
            // give 9.
            var assets = action.Assets?.ToList() ?? new List<Models.AssetEntry>();
            if (!assets.Any()) return 0;
            return assets.Max(u => u.TagValueOrDefault()?.Length ?? 0);
        }
    }
}
