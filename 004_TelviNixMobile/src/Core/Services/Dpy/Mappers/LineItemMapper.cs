/*
 * Turns order line items into numbered LineItem inputs. Each item's product code name and Sifen
 * UOM code are picked by its line type. The UOM code is fetched through the custom info
 * repository, and shipped assets are flattened into one delimited string per line.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.Dpy.Mappers;

public static class LineItemMapper
{
    /// <summary>
    /// A null sequence yields an empty list. Null items are removed before numbering, so ids stay
    /// 1-based with no gaps: [a, null, b] gives ids 1 and 2.
    /// </summary>
    public static IReadOnlyList<LineItem> ToInputs(IEnumerable<OrderLineItem>? orderLineItems, ICustomInfoRepository customInfoRepository)
    {
        if (orderLineItems == null)
        {
            return new List<LineItem>();
        }

        return orderLineItems
            .Where(li => li != null)
            .Select((item, idx) => ToInput(item, idx + 1, customInfoRepository))
            .ToList();
    }

    private static LineItem ToInput(OrderLineItem item, int sequentialId, ICustomInfoRepository customInfoRepository)
    {
        return new LineItem(
            sequentialId: sequentialId,
            productCode: ProductCodeFor(item),
            description: item.Description ?? "",
            quantity: item.ActualShipQuantityTotal,
            sifenUomCode: GetSifenUomCode(item, customInfoRepository),
            assetDataString: BuildAssetDataString(item));
    }

    /// <summary>
    /// Charge and unknown types have no product code id, so they return 0 without a repository
    /// call, as do a missing id or an id of 0. Otherwise the first matching record's IntegerValue
    /// is used, falling back to 0.
    /// </summary>
    private static int GetSifenUomCode(OrderLineItem item, ICustomInfoRepository customInfoRepository)
    {
        var productCodeId = item.LineItemType switch
        {
            OrderLineItemTypes.Asset => item.ProductCode?.Id,
            OrderLineItemTypes.HardGood => item.HardGoodProductCode?.Id,
            OrderLineItemTypes.ServiceItem => item.ServiceProductCode?.Id,
            _ => null
        };

        if (!productCodeId.HasValue || productCodeId.Value == 0)
        {
            return 0;
        }

        var codes = customInfoRepository.GetByItemIdAndTypeId(productCodeId.Value, CustomInfo.KnownTypes.SifenUomCode);
        return codes.FirstOrDefault()?.IntegerValue ?? 0;
    }

    /// <summary>
    /// Charge lines use their ChargeCode string rather than a product code name. Any missing value
    /// becomes an empty string.
    /// </summary>
    private static string ProductCodeFor(OrderLineItem item)
    {
        return item.LineItemType switch
        {
            OrderLineItemTypes.Asset => item.ProductCode?.Name ?? "",
            OrderLineItemTypes.HardGood => item.HardGoodProductCode?.Name ?? "",
            OrderLineItemTypes.ServiceItem => item.ServiceProductCode?.Name ?? "",
            OrderLineItemTypes.Charge => item.ChargeCode ?? "",
            _ => ""
        };
    }

    /// <summary>
    /// Only AssetEntry assets flagged IsShip are included, joined by '|'. Two shipped assets give
    /// "Prop:A;Ser:1;CB:T1|Prop:B;Ser:2;CB:T2", and none gives "".
    /// </summary>
    private static string BuildAssetDataString(OrderLineItem item)
    {
        var assets = item.Assets.OfType<AssetEntry>()
            .Where(asset => asset.IsShip);

        return string.Join('|', assets.Select(FormatAssetSegment));
    }

    /// <summary>
    /// Concatenating a null value leaves just the prefix, so a missing tag yields "CB:".
    /// </summary>
    private static string FormatAssetSegment(AssetEntry asset)
    {
        var parts = new[]
        {
            "Prop:" + asset.Ownership?.Name,
            "Ser:" + asset.SerialNumber,
            "CB:" + asset.Tag?.Value
        };

        return string.Join(';', parts);
    }
}
