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
/// Enter-assets step of an audit: assets are scanned or keyed in and shown as one line per
/// product code with the expected, found and missing counts. Selecting a line opens its assets.
/// </summary>
public abstract class BaseAuditEnterAssetsController : BaseActionController<IBaseAuditEnterAssetsAdapter, IAuditAction, BaseAuditEnterAssetsController>, IEnterExpectedAssetsController
{
    private readonly INavigationProvider navigationProvider;
    private EnterAssetsHardwareScanSubController hardwareScanHandler;

    protected BaseAuditEnterAssetsController(IBaseAuditEnterAssetsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    /// <summary>
    /// Shown while any line's product code is not valid for the audit.
    /// </summary>
    protected abstract string UnrecognizedProductCodeWarningMessage { get; }

    private AssetsEntryOptions ScanOptions => Action.EnterAssetsOptions?.ScanOptions ?? new AssetsEntryOptions();

    private IEnterExpectedAssetsComponentAdapter Component => Adapter.EnterAssetsByProductComponent;

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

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
    /// Audits add no menu items of their own.
    /// </summary>
    public IDictionary<string, Func<Task>> MenuItems { get; } = new Dictionary<string, Func<Task>>();

    public IEnumerable<LabelValueRow> SummaryRows =>
        (Action.EnterAssetsOptions?.Rows ?? Enumerable.Empty<IValueRow>())
        .Where(row => row.HasValueFor(Action))
        .OfType<LabelValueRow>();

    public List<IExpectedAssetsLineItem> GetLineItems()
    {
        return Action.GetOrderedLineItems().Cast<IExpectedAssetsLineItem>().ToList();
    }

    /// <summary>
    /// Failed entries and assets already entered on the audit are left out; only failed entries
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
    /// The missing assets of all lines together, or why none are missing.
    /// </summary>
    public string FormatTotalQuantityDescription(IEnumerable<IExpectedAssetsLineItem> lineItems)
    {
        var auditLineItems = lineItems.OfType<AuditLineItem>().ToList();

        if (auditLineItems.Sum(li => li.ExpectedQuantity) < 1)
        {
            return LocalizableStrings.NoAssetsExpectedMessage;
        }

        var missingQuantity = auditLineItems.Sum(li => li.MissingAssetsQuantity);

        return missingQuantity < 1
            ? LocalizableStrings.NoMissingAssetsMessage
            : LocalizableStrings.MissingAssetsDescriptionX0.FormatUsing(missingQuantity.ToCultureString());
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
    /// Shows the lines, their summary and the warnings; continuing needs at least one asset
    /// entered.
    /// </summary>
    private void RefreshLineItems()
    {
        var lineItems = GetLineItems();

        Component.SummaryRows = SummaryRows;
        Component.LineItems = lineItems;
        Component.QuantityDescription = FormatTotalQuantityDescription(lineItems);

        var auditLineItems = lineItems.OfType<AuditLineItem>().ToList();
        Adapter.SurpriseFindAlert = auditLineItems.Any(li => li.HasSurpriseFind || li.HasUnexpectedNotScannedAssets)
            ? LocalizableStrings.SurpriseFindOrUnexpectedNotScannedIndicatorNote
            : null;
        Adapter.WarningMessage = auditLineItems.Any(li => li.HasInvalidProductCode)
            ? UnrecognizedProductCodeWarningMessage
            : null;
        Adapter.CanContinue = Action.CanContinueFromEnterAssets;
    }

    /// <summary>
    /// Customer audits and physical inventories each have their own screen for a line's assets.
    /// </summary>
    private async Task ShowLineItemAssets(IExpectedAssetsLineItem lineItem)
    {
        if (lineItem?.ProductCode == null)
        {
            return;
        }

        var view = Action is CustomerAuditAction
            ? MobileViews.ReviewCustomerAuditLineItemAssets
            : MobileViews.ReviewAuditLineItemAssets;

        await navigationProvider.ShowModalAsync(Adapter, view, null, lineItem.ProductCode);

        RefreshLineItems();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await hardwareScanHandler.OnHardwareScan(value, tagType, Action.Assets.ToList());
        RefreshLineItems();
    }
}
