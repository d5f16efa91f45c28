/*
 * Asks whether the current asset has the same product code as the last asset, showing the last
 * asset's code, description and, when delivery info is collected, its direction, billing code,
 * unit price and comments. Answering no moves on with Next; answering yes checks the ranged track
 * number rule against a copy of the current asset before finishing. The result is the current
 * asset given the last asset's product code and, during delivery, its line number, owner flag and
 * ship/return direction. All inputs come from the workflow options read in the constructor.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class SameAsLastAssetController : BaseSecondaryWorkflowController<ISameAsLastAssetAdapter, SameAsLastAssetController>
{
    private readonly AssetClassificationOptions options;
    private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
    private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpecification;

    public SameAsLastAssetController(ISameAsLastAssetAdapter adapter) : base(adapter)
    {
        options = Workflow.GetData<AssetClassificationOptions>(Workflow.WorkflowOptionsKey);
        orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
        rangedTrackNumRuleSpecification = IoC.Resolve<RangedTrackNumRuleSpecification>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleSameAsLastItem;
        // Continuing stays off on this screen; the Yes and No handlers move the workflow on.
        Adapter.CanContinue = false;
        // During delivery, when the last asset has a line number of zero or more, the name is
        // prefixed with that normalized line number; otherwise only the product code name is
        // shown.
        Adapter.ProductCodeName = options.CollectingDeliveryInfo && options.LastAsset.LineNumber >= 0
            ? $"{options.LastAsset.LineNumber.Normalize()}: {options.LastAsset.ProductCode.Name}"
            : options.LastAsset.ProductCode.Name;
        Adapter.ProductCodeDescription = options.LastAsset.ProductCode.Description;
        Adapter.CurrentAssetDisplayName = options.CurrentAsset.DisplayName;

        Adapter.NoClicked = async () => await Next();
        Adapter.YesClicked = ValidateAndFinish;

        if (options.CollectingDeliveryInfo)
        {
            Adapter.Direction = options.LastAsset.DisplayDirection;
            // Ship and return get different colors so the last asset's direction is visible at a
            // glance.
            Adapter.LastAssetColor = options.LastAsset.IsShip ? DirectionColor.Ship : DirectionColor.Return;
            Adapter.BillingCode = GetBillingCode(options.LastAsset.OrderItemOwnerFlagId);

            // Finds the order line item that has the last asset's line number; when none matches,
            // unit price and comments are left unset.
            var orderLineItem = Infrastructure.AppData.CurrentAction.CastAs<DeliveryAction>().GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode)
                .FirstOrDefault(li => li.LineNumber == options.LastAsset.LineNumber);

            if (orderLineItem is not null)
            {
                Adapter.UnitPrice = orderLineItem.EffectiveUnitPriceDisplay.NullOr(p => $"{LocalizableStrings.LabelUnitPrice}: {p}");
                Adapter.Comments = orderLineItem.Comments.NullOr(c => $"{LocalizableStrings.LabelComments}: {c}");
            }
        }
    }

    private void ValidateAndFinish()
    {
        // A failed check shows a toast and keeps the user on this screen instead of finishing.
        if (TrackNumRangeIsInvalid(options.LastAsset.ProductCode))
        {
            return;
        }

        FinishWithResult();
    }

    private bool TrackNumRangeIsInvalid(ProductCode productCode)
    {
        // A clone is checked so a rejected product code never changes the real current asset.
        var resultAsset = options.CurrentAsset.Clone();
        resultAsset.ProductCode = productCode;

        if (rangedTrackNumRuleSpecification.IsSatisfiedBy(resultAsset))
        {
            return false;
        }
        else
        {
            Adapter.ShowToast(rangedTrackNumRuleSpecification.ErrorMessage);
            Adapter.CanContinue = false;
            return true;
        }
    }

    private string GetBillingCode(int? orderItemOwnerFlagId)
    {
        // No billing code is shown when there is no owner flag Id, the flag is not found, or it
        // has no accounting code.
        if (orderItemOwnerFlagId.DoesNotHaveValue()) { return null; }

        var oif = orderItemOwnerFlagRepository.Get(orderItemOwnerFlagId.Value);
        if (oif is null || oif.AccountingCode is null) { return null; }

        return LocalizableStrings.OrderItemBillingCode.FormatUsing(oif.AccountingCode);
    }

    protected override object GetResult()
    {
        // Unlike the validation, no clone is made here; the current asset is changed and returned.
        var resultAsset = options.CurrentAsset;
        resultAsset.ProductCode = options.LastAsset.ProductCode;

        // Line number, owner flag and direction are copied only when delivery info is collected,
        // matching the fields shown on screen.
        if (options.CollectingDeliveryInfo)
        {
            resultAsset.LineNumber = options.LastAsset.LineNumber;
            resultAsset.OrderItemOwnerFlagId = options.LastAsset.OrderItemOwnerFlagId;
            resultAsset.IsShip = options.LastAsset.IsShip;
        }

        return resultAsset;
    }
}
