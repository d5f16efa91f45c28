using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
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
/// Enter-assets step on the expected-assets component (audits, a fill with work orders): assets are
/// scanned or keyed in with the action's scan options and shown as the lines that the step makes.
/// Selecting a line opens its assets.
/// </summary>
public abstract class BaseEnterExpectedAssetsController<TAdapter, TAction, T> : BaseActionController<TAdapter, TAction, T>, IEnterExpectedAssetsController
    where TAdapter : class, IActionAdapter
    where TAction : class, IEnterAssetsAction
    where T : BaseEnterExpectedAssetsController<TAdapter, TAction, T>
{
    protected readonly INavigationProvider navigationProvider;
    private EnterAssetsHardwareScanSubController hardwareScanHandler;

    protected BaseEnterExpectedAssetsController(TAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    protected AssetsEntryOptions ScanOptions => Action.EnterAssetsOptions?.ScanOptions ?? new AssetsEntryOptions();

    protected abstract IEnterExpectedAssetsComponentAdapter Component { get; }

    protected virtual RfidScanAcceptance RfidScans => RfidScanAcceptance.MultipleScan;

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScans;

        await base.InitializeAsync();

        // The lines are refreshed once after every hardware scan, in HardwareScanReceived.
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
    /// These steps add no menu items of their own.
    /// </summary>
    public IDictionary<string, Func<Task>> MenuItems { get; } = new Dictionary<string, Func<Task>>();

    public IEnumerable<LabelValueRow> SummaryRows =>
        (Action.EnterAssetsOptions?.Rows ?? Enumerable.Empty<IValueRow>())
        .Where(row => row.HasValueFor(Action))
        .OfType<LabelValueRow>();

    public abstract List<IExpectedAssetsLineItem> GetLineItems();

    /// <summary>
    /// Failed entries and assets already entered on the action are left out; only failed entries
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

    public abstract string FormatTotalQuantityDescription(IEnumerable<IExpectedAssetsLineItem> lineItems);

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
    /// Shows the lines, their summary and what the step shows beside them; continuing needs at
    /// least one asset entered.
    /// </summary>
    private void RefreshLineItems()
    {
        var lineItems = GetLineItems();

        Component.SummaryRows = SummaryRows;
        Component.LineItems = lineItems;
        Component.QuantityDescription = FormatTotalQuantityDescription(lineItems);
        ShowLineItemWarnings(lineItems);
        Adapter.CanContinue = Action.CanContinueFromEnterAssets;
    }

    /// <summary>
    /// The step's warnings about the lines shown; none by default.
    /// </summary>
    protected virtual void ShowLineItemWarnings(List<IExpectedAssetsLineItem> lineItems)
    {
    }

    private async Task ShowLineItemAssets(IExpectedAssetsLineItem lineItem)
    {
        if (lineItem?.ProductCode == null)
        {
            return;
        }

        await ShowAssetsOf(lineItem);

        RefreshLineItems();
    }

    /// <summary>
    /// Opens the screen of a line's assets.
    /// </summary>
    protected abstract Task ShowAssetsOf(IExpectedAssetsLineItem lineItem);

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await hardwareScanHandler.OnHardwareScan(value, tagType, Action.Assets.ToList());
        RefreshLineItems();
    }
}
