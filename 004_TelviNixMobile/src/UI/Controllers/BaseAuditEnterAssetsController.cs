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
public abstract class BaseAuditEnterAssetsController : BaseEnterExpectedAssetsController<IBaseAuditEnterAssetsAdapter, IAuditAction, BaseAuditEnterAssetsController>
{
    protected BaseAuditEnterAssetsController(IBaseAuditEnterAssetsAdapter adapter) : base(adapter)
    {
    }

    /// <summary>
    /// Shown while any line's product code is not valid for the audit.
    /// </summary>
    protected abstract string UnrecognizedProductCodeWarningMessage { get; }

    protected override IEnterExpectedAssetsComponentAdapter Component => Adapter.EnterAssetsByProductComponent;

    public override List<IExpectedAssetsLineItem> GetLineItems()
    {
        return Action.GetOrderedLineItems().Cast<IExpectedAssetsLineItem>().ToList();
    }

    /// <summary>
    /// The missing assets of all lines together, or why none are missing.
    /// </summary>
    public override string FormatTotalQuantityDescription(IEnumerable<IExpectedAssetsLineItem> lineItems)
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

    protected override void ShowLineItemWarnings(List<IExpectedAssetsLineItem> lineItems)
    {
        var auditLineItems = lineItems.OfType<AuditLineItem>().ToList();
        Adapter.SurpriseFindAlert = auditLineItems.Any(li => li.HasSurpriseFind || li.HasUnexpectedNotScannedAssets)
            ? LocalizableStrings.SurpriseFindOrUnexpectedNotScannedIndicatorNote
            : null;
        Adapter.WarningMessage = auditLineItems.Any(li => li.HasInvalidProductCode)
            ? UnrecognizedProductCodeWarningMessage
            : null;
    }

    /// <summary>
    /// Customer audits and physical inventories each have their own screen for a line's assets.
    /// </summary>
    protected override async Task ShowAssetsOf(IExpectedAssetsLineItem lineItem)
    {
        var view = Action is CustomerAuditAction
            ? MobileViews.ReviewCustomerAuditLineItemAssets
            : MobileViews.ReviewAuditLineItemAssets;

        await navigationProvider.ShowModalAsync(Adapter, view, null, lineItem.ProductCode);
    }
}
