/*
 * Builds the row lists for the item sections of audit receipts. Assets are grouped by their
 * ProductCode key, and each group becomes a ProductCodeQuantity in which not-scanned entries count
 * by their own quantity. The last method returns the raw groups of the action's Assets instead of
 * counts.
 */
using System.Linq;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using System.Collections.Generic;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.CustomerAudit
{
    public class CustomerAuditReceiptTemplateTagContextRepository
    {
        /// <summary>
        /// Grouped by product code (one row a product code, by its id); the unknown tags that the
        /// audit takes with no product code make one row, sorted first.
        /// </summary>
        public static List<IProductCodeQuantity> GetAllAssetQuantities(IActionSupportsThermalPrinting action) =>
            action
                .AllAssets
                .GroupBy(ae => ae.ProductCode)
                .Select(ToProductCodeQuantity)
                .OrderBy(pq => pq.ProductCode?.Name)
                .ToList();

        public static List<IProductCodeQuantity> GetNotScannedAssetQuantities(IActionSupportsThermalPrinting action)
        {
            return action
                .NotScannedAssets
                .GroupBy(ae => ae.ProductCode)
                .Select(ToProductCodeQuantity)
                .OrderBy(pq => pq.ProductCode.Name)
                .ToList();
        }

        /// <summary>
        /// A NotScannedAssetEntry adds its Quantity and any other entry adds 1: two scanned entries
        /// plus a not-scanned entry with quantity 5 give 7.
        /// </summary>
        static IProductCodeQuantity ToProductCodeQuantity(IGrouping<ProductCode, IAssetEntry> grouping)
        {
            return new ProductCodeQuantity
            {
                ProductCode = grouping.Key,
                Quantity = grouping.Sum(entry => (entry as NotScannedAssetEntry)?.Quantity ?? 1)
            };
        }

        /// <summary>
        /// Returns the groups themselves, ordered by product code name, so each entry stays
        /// reachable instead of being reduced to a count.
        /// </summary>
        public static List<IGrouping<ProductCode, AssetEntryBase>> GetAssetsGroupedByProductCode(IActionSupportsThermalPrinting action)
        {
            return action
                .Assets
                .ToList<AssetEntryBase>()
                .GroupBy(ae => ae.ProductCode)
                .OrderBy(g => g.Key.Name)
                .ToList();
        }
    }
}
