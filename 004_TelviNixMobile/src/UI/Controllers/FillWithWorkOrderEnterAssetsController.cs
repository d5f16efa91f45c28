using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Enter-assets step of a fill with work orders: assets are scanned or keyed in and shown as one
/// line per chosen work order (what is filled of what is ordered) and one line per product code
/// that no chosen work order is for. Selecting a line opens its assets.
/// </summary>
public class FillWithWorkOrderEnterAssetsController : BaseEnterExpectedAssetsController<IFillWithWorkOrderEnterAssetsAdapter, FillAction, FillWithWorkOrderEnterAssetsController>
{
    private readonly ProductCodeRepository productCodeRepository;

    public FillWithWorkOrderEnterAssetsController(IFillWithWorkOrderEnterAssetsAdapter adapter) : base(adapter)
    {
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
    }

    protected override IEnterExpectedAssetsComponentAdapter Component => Adapter.EnterExpectedAssetsComponent;

    protected override RfidScanAcceptance RfidScans => ScanOptions.AssetEntryProcessor?.AcceptRfidScansOverride ?? RfidScanAcceptance.MultipleScan;

    /// <summary>
    /// The chosen work orders first, then the product codes entered that none of them is for.
    /// </summary>
    public override List<IExpectedAssetsLineItem> GetLineItems()
    {
        var workOrderLines = Action.SelectedWorkOrders.Select(wo => CreateLineItem(wo, productCodeRepository.Get(wo.ProductCodeId)));
        var otherLines = Action.AllAssets
            .Where(a => a.ProductCode != null && Action.SelectedWorkOrders.None(wo => wo.ProductCodeId == a.ProductCode.Id))
            .GroupBy(a => a.ProductCode.Id)
            .Select(g => CreateLineItem(null, g.First().ProductCode));

        return workOrderLines.Concat(otherLines).Cast<IExpectedAssetsLineItem>().ToList();
    }

    private WorkOrderLineItem CreateLineItem(WorkOrderInfo workOrder, ProductCode productCode)
    {
        var lineItem = new WorkOrderLineItem
        {
            WorkOrder = workOrder,
            ProductCode = productCode,
            CurrentActionQuantity = (int)Action.GetTotalQualifyingAssetQuantityFor(productCode.Id)
        };
        lineItem.TotalQuantity = lineItem.ServerQuantity + lineItem.CurrentActionQuantity;
        lineItem.IsCompleted = lineItem.IsWorkOrderLineItem && lineItem.TotalQuantity >= lineItem.ExpectedQuantity;
        return lineItem;
    }

    /// <summary>
    /// How many assets this fill holds, as the fill's confirmation counts them.
    /// </summary>
    public override string FormatTotalQuantityDescription(IEnumerable<IExpectedAssetsLineItem> lineItems)
    {
        return $"{LocalizableStrings.LabelSummaryAssetsFilled}: {Action.AllAssetsCount}";
    }

    protected override async Task ShowAssetsOf(IExpectedAssetsLineItem lineItem)
    {
        await navigationProvider.ShowModalAsync(Adapter, MobileViews.ReviewWorkOrderAssets, null, lineItem);
    }
}
