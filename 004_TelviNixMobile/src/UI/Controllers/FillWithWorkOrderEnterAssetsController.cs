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
public class FillWithWorkOrderEnterAssetsController : BaseActionController<IFillWithWorkOrderEnterAssetsAdapter, FillAction, FillWithWorkOrderEnterAssetsController>, IEnterExpectedAssetsController
{
    private readonly INavigationProvider navigationProvider;
    private readonly ProductCodeRepository productCodeRepository;
    private EnterAssetsHardwareScanSubController hardwareScanHandler;

    public FillWithWorkOrderEnterAssetsController(IFillWithWorkOrderEnterAssetsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
    }

    private AssetsEntryOptions ScanOptions => Action.EnterAssetsOptions?.ScanOptions ?? new AssetsEntryOptions();

    private IEnterExpectedAssetsComponentAdapter Component => Adapter.EnterExpectedAssetsComponent;

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = ScanOptions.AssetEntryProcessor?.AcceptRfidScansOverride ?? RfidScanAcceptance.MultipleScan;

        await base.InitializeAsync();

        hardwareScanHandler = new EnterAssetsHardwareScanSubController(Adapter, ScanOptions)
        {
            NotifyUser = NotifyUser,
            SaveAssets = SaveAssets
        };

        Component.Scan = () => GetAssetsUsing(MobileViews.ScanAssets);
        Component.KeyIn = () => GetAssetsUsing(MobileViews.ManualAssetEntry);
        Component.LineItemSelected = ShowLineItemAssets;

        foreach (var (title, menuItemAction) in MenuItems)
        {
            Component.AddMenuItem(title, menuItemAction);
        }

        RefreshLineItems();
    }

    protected override void Refresh()
    {
        base.Refresh();

        // Assets may have been removed on a line's asset screen.
        RefreshLineItems();
    }

    /// <summary>
    /// The fill adds no menu items of its own.
    /// </summary>
    public IDictionary<string, Func<Task>> MenuItems { get; } = new Dictionary<string, Func<Task>>();

    public IEnumerable<LabelValueRow> SummaryRows =>
        (Action.EnterAssetsOptions?.Rows ?? Enumerable.Empty<IValueRow>())
        .Where(row => row.HasValueFor(Action))
        .OfType<LabelValueRow>();

    /// <summary>
    /// The chosen work orders first, then the product codes entered that none of them is for.
    /// </summary>
    public List<IExpectedAssetsLineItem> GetLineItems()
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
    /// Failed entries and assets already entered on the fill are left out; only failed entries
    /// count as invalid.
    /// </summary>
    public ValidatedAssets ValidateAssetEntries(IEnumerable<ItemEntryResult> assetsToValidate)
    {
        var entries = (assetsToValidate ?? Enumerable.Empty<ItemEntryResult>()).ToList();
        var invalid = entries.Where(e => e.HasError || e.Asset == null).ToList();
        var valid = entries
            .Except(invalid)
            .Where(e => Action.Assets.None(a => a.Equals(e.Asset)))
            .ToList();

        if (invalid.None())
        {
            return new ValidatedAssets(valid);
        }

        var message = string.Join("\n", invalid.Select(e => e.ErrorMessage).Where(m => m.HasValue()));
        return new ValidatedAssets(valid, true, message.ValueOr(LocalizableStrings.InvalidAssetsMessage), LocalizableStrings.InvalidAssetsTitle);
    }

    /// <summary>
    /// How many assets this fill holds, as the fill's confirmation counts them.
    /// </summary>
    public string FormatTotalQuantityDescription(IEnumerable<IExpectedAssetsLineItem> lineItems)
    {
        return $"{LocalizableStrings.LabelSummaryAssetsFilled}: {Action.AllAssetsCount}";
    }

    private async Task GetAssetsUsing(MobileViews mobileView)
    {
        var results = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(Adapter, mobileView, ScanOptions, Action.AllEnteredItems.ToList());

        // A cancelled entry screen gives null and changes nothing.
        if (results == null)
        {
            return;
        }

        await SaveAssets(results);
        RefreshLineItems();
    }

    private async Task SaveAssets(IEnumerable<ItemEntryResult> results)
    {
        var validated = ValidateAssetEntries(results);

        foreach (var entry in validated.ValidAssets)
        {
            Action.AddAsset(entry.Asset);
        }

        if (validated.ValidAssets.Any())
        {
            SaveCrashRecovery();
            ScrollToLineOf(validated.ValidAssets.Last().Asset);
        }

        if (validated.FoundInvalidAssets)
        {
            await Adapter.ShowErrorMessageAsync(validated.InvalidAssetsMessage, validated.InvalidAssetsTitle);
        }
    }

    private void ScrollToLineOf(AssetEntry asset)
    {
        var index = GetLineItems().FindIndex(li => li.ProductCode?.Id == asset.ProductCode?.Id);
        if (index >= 0)
        {
            Component.ScrollToPosition(index);
        }
    }

    /// <summary>
    /// Shows the lines and their summary; continuing needs at least one asset entered.
    /// </summary>
    private void RefreshLineItems()
    {
        var lineItems = GetLineItems();

        Component.SummaryRows = SummaryRows;
        Component.LineItems = lineItems;
        Component.QuantityDescription = FormatTotalQuantityDescription(lineItems);
        Adapter.CanContinue = Action.CanContinueFromEnterAssets;
    }

    private async Task ShowLineItemAssets(IExpectedAssetsLineItem lineItem)
    {
        if (lineItem?.ProductCode == null)
        {
            return;
        }

        await navigationProvider.ShowModalAsync(Adapter, MobileViews.ReviewWorkOrderAssets, null, lineItem);

        RefreshLineItems();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await hardwareScanHandler.OnHardwareScan(value, tagType, Action.Assets.ToList());
        RefreshLineItems();
    }
}
