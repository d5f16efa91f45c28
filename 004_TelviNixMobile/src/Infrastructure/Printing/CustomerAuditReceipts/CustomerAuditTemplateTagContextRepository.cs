/*
 * Builds the per-product lists that customer audit receipt sections iterate over, each sorted by
 * product code name. Quantities come from grouping an action's asset entries by product code and
 * reducing each group through ToProductCodeQuantity.
 */
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Infrastructure.Printing.ScanLabelPrint.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.CustomerAuditReceipts;

public class CustomerAuditTemplateTagContextRepository
{
    public static List<IProductCodeQuantity> GetAllAssetQuantities(IActionWithReceipt action)
    {
	    return action.AllAssets.GroupBy(ae => ae.ProductCode)
		    .Select(ToProductCodeQuantity)
		    .OrderBy(pq => pq.ProductCode.Name)
		    .ToList();
    }

    public static List<IProductCodeQuantity> GetNotScannedAssetQuantities(IActionWithReceipt action)
    {
		return action.NotScannedAssets.GroupBy(ae => ae.ProductCode)
			.Select(ToProductCodeQuantity)
			.OrderBy(pq => pq.ProductCode.Name)
			.ToList();
    }

    private static IProductCodeQuantity ToProductCodeQuantity(IGrouping<ProductCode, IAssetEntry> grouping)
    {
	    return new ProductCodeQuantity
	    {
		    ProductCode = grouping.Key,
		    Quantity = grouping.Sum(entry => entry is NotScannedAssetEntry nsae ? nsae.Quantity : 1)
	    };
    }

    public static List<IGrouping<ProductCode, AssetEntryBase>> GetAssetsGroupedByProductCode(IActionWithReceipt action)
    {
		// Copies Assets into a List<AssetEntryBase> so the resulting groups are typed by that base
		// class.
		return new List<AssetEntryBase>(action.Assets)
			.GroupBy(ae => ae.ProductCode)
			.OrderBy(g => g.Key.Name)
			.ToList();
    }
}
