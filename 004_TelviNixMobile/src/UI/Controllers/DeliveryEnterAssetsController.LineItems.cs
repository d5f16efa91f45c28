using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The entry step's lines and the rest of its menu: a line added by product (DeliveryAddLineItem, its quantity or,
/// for a service product, its service details) or a line's quantities entered from the grid (DeliveryEnterQuantity),
/// each with its unit price where the order allows changing it; all hard goods delivered at once; complaints about a
/// full or an empty cylinder (DeliveryComplaint, a record of their own); the order's details; the common carrier;
/// the assets reserved for the order; and ending the transfer of related customers' assets. Pausing the delivery
/// stays unset: nothing in the app says how a paused delivery is kept.
/// </summary>
public partial class DeliveryEnterAssetsController
{
    private const int FullComplaintActionId = 118;
    private const int EmptyComplaintActionId = 128;

    private readonly LookupRepository lookupRepository = IoC.Resolve<LookupRepository>();
    private readonly ProductCodeRepository productCodeRepository = IoC.Resolve<ProductCodeRepository>();

    /// <summary>
    /// Sets the callbacks of the lines and of the menu items that this part serves.
    /// </summary>
    private void InitializeLineItemsAndMenu()
    {
        Adapter.AddLineItem = AddLineItem;
        Adapter.AssetGridComponent.LineItemSelected = EnterLineItemQuantities;
        Adapter.AssetGridComponent.SetHardGoodsCompleted = SetHardGoodsCompleted;

        // The complaints are kept as records of the complaint actions, so they are offered where the user has them.
        if (lookupRepository.ActionExists(FullComplaintActionId))
        {
            Adapter.RegisterComplaintFull = () => RegisterComplaint(FullComplaintActionId);
        }

        if (lookupRepository.ActionExists(EmptyComplaintActionId))
        {
            Adapter.RegisterComplaintEmpty = () => RegisterComplaint(EmptyComplaintActionId);
        }

        Adapter.ViewOrderDetails = ViewOrderDetails;
        Adapter.ViewReservedAssets = ViewReservedAssets;
        Adapter.CommonCarrier = async () => await EnterCommonCarrier();
        Adapter.EnableCommonCarrier = deviceConfig.HandoffCollectCarrierTrackingInformation;
        Adapter.StopDeliveringTransferAssets = StopDeliveringTransferAssets;

        if (deviceConfig.EnableMarkAllHardGoodsAsDelivered)
        {
            Adapter.DeliverAllHardGoods = DeliverAllHardGoods;
        }
    }

    private async Task AddLineItem()
    {
        var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, SecondaryWorkflowType.DeliveryAddLineItem);
        SaveProductEntryResult(result, null);
    }

    /// <summary>
    /// The quantities of an asset or hard good line; a service line is entered only when it is added.
    /// </summary>
    private async Task EnterLineItemQuantities(OrderLineItem lineItem)
    {
        if (!lineItem.IsAssetLineItem && !lineItem.IsHardGoodsLineItem)
        {
            return;
        }

        var options = DeliveryEnterQuantityOptions.From(lineItem, Action);
        options.VolumeRequired = lineItem.ProductCode?.IsVolumeRequiredDuringDelivery ?? false;
        var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, SecondaryWorkflowType.DeliveryEnterQuantity, options, lineItem);
        SaveProductEntryResult(result, lineItem);
    }

    /// <summary>
    /// Each not scanned entry, hard good or service item of the result replaces the one of its line (a quantity of
    /// zero removes it), with its lots and volumes; the unit price entered replaces the line's earlier one.
    /// </summary>
    private void SaveProductEntryResult(ProductEntryResult result, OrderLineItem lineItem)
    {
        if (result == null)
        {
            return;
        }

        var notScanned = result.NotScannedEntryResult?.Assets ?? [];
        foreach (var entry in notScanned)
        {
            Action.NotScannedAssets
                .Where(ns => ns.ProductCode?.Id == entry.ProductCode?.Id && ns.OrderItemOwnerFlag?.Id == entry.OrderItemOwnerFlag?.Id
                    && ns.LineNumber == entry.LineNumber && ns.IsShip == entry.IsShip)
                .ToList()
                .ForEach(Action.RemoveNotScannedAsset);

            if (entry.HasQuantity)
            {
                Action.AddNotScannedAsset(entry);
            }
        }

        var shipped = notScanned.FirstOrDefault(ns => ns.IsShip);
        if (shipped != null && result.LotNumberQuantities != null)
        {
            ReplaceLots(ActionDataType.DeliveryNsLotNumbersWithQuantity, new OrderLineItem
            {
                ProductCode = shipped.ProductCode,
                OrderItemOwnerFlag = shipped.OrderItemOwnerFlag,
                LineNumber = shipped.LineNumber,
                LotNumbers = result.LotNumberQuantities
            });
        }

        if (shipped != null && result.NotScannedVolumes != null)
        {
            var volumes = Action.NotScannedVolumes;
            volumes[(shipped.ProductCode.Id, shipped.LineNumber)] = result.NotScannedVolumes;
            Action.NotScannedVolumes = volumes;
        }

        if (result.HardGoodEntry is { } hardGood)
        {
            Action.HardGoods
                .Where(hg => hg.HardGoodProductCodeId == hardGood.HardGoodProductCodeId && hg.OrderItemOwnerFlagId == hardGood.OrderItemOwnerFlagId
                    && hg.LineNumber == hardGood.LineNumber)
                .ToList()
                .ForEach(Action.RemoveHardGood);

            if (hardGood.HasQuantity)
            {
                Action.AddHardGood(hardGood);
            }

            if (result.LotNumberQuantities != null)
            {
                ReplaceLots(ActionDataType.DeliveryHardGoodLotNumbersWithQuantity, new OrderLineItem
                {
                    HardGoodProductCode = hardGood.HardGoodProductCode,
                    OrderItemOwnerFlag = hardGood.OrderItemOwnerFlagId.NullOr(id => new OrderItemOwnerFlag { Id = id }),
                    LineNumber = hardGood.LineNumber,
                    LotNumbers = result.LotNumberQuantities
                });
            }
        }

        if (result.ServiceItemEntry is { } serviceItem)
        {
            Action.ServiceItems
                .Where(si => si.ServiceProductCode?.Id == serviceItem.ServiceProductCode?.Id && si.LineNumber == serviceItem.LineNumber)
                .ToList()
                .ForEach(Action.RemoveServiceItem);
            Action.AddServiceItem(serviceItem);
        }

        var pricedLine = lineItem ?? new OrderLineItem
        {
            ServiceProductCode = result.ServiceItemEntry?.ServiceProductCode,
            HardGoodProductCode = result.HardGoodEntry?.HardGoodProductCode,
            ProductCode = shipped?.ProductCode ?? notScanned.FirstOrDefault()?.ProductCode,
            OrderItemOwnerFlag = shipped?.OrderItemOwnerFlag ?? result.HardGoodEntry?.OrderItemOwnerFlagId.NullOr(id => new OrderItemOwnerFlag { Id = id }),
            LineNumber = result.ServiceItemEntry?.LineNumber ?? result.HardGoodEntry?.LineNumber ?? notScanned.FirstOrDefault()?.LineNumber ?? -1
        };
        SetUnitPriceOverride(pricedLine, result.UnitPriceOverrideAmount);

        OnEntriesChanged();
    }

    /// <summary>
    /// The lots of one line (product, owner flag and line number) replace those entered for it before.
    /// </summary>
    private void ReplaceLots(ActionDataType.ActionDataIndex<List<OrderLineItem>> lotsKey, OrderLineItem lots)
    {
        var recordedLots = Action.GetActionData(lotsKey) ?? [];
        recordedLots.RemoveAll(l => l.ProductCode?.Id == lots.ProductCode?.Id && l.HardGoodProductCode?.Id == lots.HardGoodProductCode?.Id
            && l.OrderItemOwnerFlag?.Id == lots.OrderItemOwnerFlag?.Id && l.LineNumber == lots.LineNumber);
        recordedLots.Add(lots);
        Action.SetActionData(lotsKey, recordedLots);
    }

    /// <summary>
    /// The unit price entered for a line replaces its earlier one; none (or the line's own price) leaves the line at
    /// its price.
    /// </summary>
    private void SetUnitPriceOverride(OrderLineItem lineItem, MonetaryAmount amount)
    {
        var priceOverride = new LineItemPriceOverride
        {
            LineItemType = lineItem.LineItemType,
            ProductId = lineItem.ProductId ?? 0,
            OrderItemOwnerFlagId = lineItem.OrderItemOwnerFlag?.Id,
            LineNumber = lineItem.LineNumber,
            Amount = amount
        };

        var overrides = Action.LineItemPriceOverrides;
        overrides.RemoveAll(o => o.Matches(priceOverride.LineItemType, priceOverride.ProductId, priceOverride.OrderItemOwnerFlagId, priceOverride.LineNumber));
        if (amount != null)
        {
            overrides.Add(priceOverride);
        }

        Action.LineItemPriceOverrides = overrides;
    }

    private static bool IsHardGoodLineItemWithNothingDelivered(OrderLineItem lineItem) =>
        lineItem.IsHardGoodsLineItem && lineItem.ActualHardGoodShipQuantity == decimal.Zero;

    /// <summary>
    /// A hard good line is delivered as ordered, whatever was entered for it.
    /// </summary>
    private void SetHardGoodsCompleted(OrderLineItem lineItem)
    {
        var hardGood = Action.HardGoods.FirstOrDefault(hg => hg.HardGoodProductCodeId == lineItem.HardGoodProductCode.Id
            && hg.OrderItemOwnerFlagId == lineItem.OrderItemOwnerFlag?.Id && hg.LineNumber == lineItem.LineNumber);
        if (hardGood == null)
        {
            hardGood = new HardGoodEntry
            {
                HardGoodProductCode = lineItem.HardGoodProductCode,
                OrderItemOwnerFlagId = lineItem.OrderItemOwnerFlag?.Id,
                LineNumber = lineItem.LineNumber
            };
            Action.AddHardGood(hardGood);
        }

        hardGood.Quantity = lineItem.OrderedHardGoodShipQuantity;
        OnEntriesChanged();
    }

    /// <summary>
    /// Every hard good line with nothing delivered yet is delivered as ordered, but for those that take lot
    /// numbers, which are entered on their line.
    /// </summary>
    private void DeliverAllHardGoods()
    {
        var notDelivered = Action.GetSelectedOrderLineItems().Where(IsHardGoodLineItemWithNothingDelivered).ToList();
        foreach (var lineItem in notDelivered.Where(l => !l.HardGoodProductCode.IsLotNumberRequiredDuringDelivery))
        {
            SetHardGoodsCompleted(lineItem);
        }

        if (notDelivered.Any(l => l.HardGoodProductCode.IsLotNumberRequiredDuringDelivery))
        {
            Adapter.ShowToast(LocalizableStrings.DeliveryNotAllHardGoodsDelivery);
        }
    }

    /// <summary>
    /// A complaint about a full or an empty cylinder that the customer gives back: the cylinder (one of those taken
    /// back, or another one) and the reason are kept as a record of the complaint action.
    /// </summary>
    private async Task RegisterComplaint(int complaintActionId)
    {
        var isFull = complaintActionId == FullComplaintActionId;
        var options = new DeliveryComplaintOptions
        {
            MobileActionId = complaintActionId,
            Holder = Action.Holder,
            AllowNsAssetsEntry = isFull && deviceConfig.MaxNSUserCanEnterAtATime > 0,
            AvailableAssets = Action.Assets.Where(a => a.IsReturn && a.ProductCode?.IsFull == isFull).ToList<IEnteredItem>()
        };

        await navigationProvider.StartSecondaryWorkflow<IAssetEntry>(Adapter, SecondaryWorkflowType.DeliveryComplaint, options);
        SaveCrashRecovery();
    }

    private Task ViewOrderDetails() =>
        navigationProvider.ShowModalAsync(Adapter, MobileViews.OrderDetails, null, new OrderDetails
        {
            OrderNumber = Action.OrderNumber,
            Customer = Action.OrderHolderName,
            PurchaseOrderNumber = Action.PurchaseOrder ?? Action.Order?.PurchaseOrderNumber,
            DeliveryNotes = Action.Order?.DeliveryNotes
        });

    /// <summary>
    /// The assets reserved for the order, by tag and product code.
    /// </summary>
    private Task ViewReservedAssets() =>
        navigationProvider.ShowModalAsync(Adapter, MobileViews.ReviewEnteredItems, new ReviewEnteredItemsOptions
        {
            AllEnteredItems = Action.ReservedAssets.Select(a => new DeliveryReservedItem
            {
                DisplayName = a.TrackNum,
                Description = productCodeRepository.Get(a.ProductCodeId)?.Name,
                DisplayDirection = LocalizableStrings.ModeShip,
                DisplayQuantity = 1
            }).ToList<IEnteredItem>()
        });

    private async Task EnterCommonCarrier()
    {
        var carrier = await navigationProvider.ShowModalAsync<CarrierResult>(Adapter, MobileViews.EnterCommonCarrierDetails, null, Action.GetActionData(ActionDataType.Carrier));
        if (carrier == null)
        {
            return;
        }

        Action.SetActionData(ActionDataType.Carrier, carrier);
        SaveCrashRecovery();
    }

    /// <summary>
    /// The assets of related customers are no longer transferred without asking.
    /// </summary>
    private void StopDeliveringTransferAssets()
    {
        Action.IsTransferringAssetsFromRelatedHolders = false;
        OnEntriesChanged();
    }
}
