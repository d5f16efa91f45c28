using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The items of an order being created, a line per product with its ship and return quantities:
/// the camera scan and the key-in entry add to them, as does the device's scanner here in the
/// chosen mode; products are added or changed by quantity, and a customer's assets can all be
/// returned. Returns are taken only for delivery orders.
/// </summary>
public class CreateOrderItemsController : BaseActionController<ICreateOrderItemsAdapter, CreateOrderAction, CreateOrderItemsController>
{
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    private readonly IPreferencesManager preferencesManager = IoC.Resolve<IPreferencesManager>();
    private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
    private readonly LookupProductCodeByAssetService lookupProductCodeByAssetService = IoC.Resolve<LookupProductCodeByAssetService>();
    private ShipReturnMode currentScanMode;

    public CreateOrderItemsController(ICreateOrderItemsAdapter adapter) : base(adapter)
    {
    }

    private bool ShowReturns => Action.OrderType?.IsDelivery == true;

    private CreateOrderEntryOptions EntryOptions => new()
    {
        ShowReturns = ShowReturns,
        IsOrderEntryAssetBasedOnDevice = deviceConfig.IsOrderEntryAssetBasedOnDevice
    };

    protected override async Task InitializeAsync()
    {
        // Assets are scanned only where the order is entered by asset; otherwise by product code.
        Adapter.AcceptBarcodeHardwareScans = deviceConfig.IsOrderEntryAssetBasedOnDevice ? BarcodeHardwareScanAcceptance.WhenPreferred : BarcodeHardwareScanAcceptance.Never;
        await base.InitializeAsync();

        Adapter.MenuMode = deviceConfig.IsOrderEntryAssetBasedOnDevice ? MenuModes.MultipleOptions : MenuModes.EnterProductCode;
        Adapter.Scan = Scan;
        Adapter.KeyIn = KeyIn;
        Adapter.AddOrUpdateOrderItem = () => AddOrUpdateOrderItem(null);
        Adapter.ViewOrUpdateOrderItem = AddOrUpdateOrderItem;
        Adapter.ReturnAllItems = ReturnAllItems;
        Adapter.Ship = () => SetScanMode(ShipReturnMode.Ship);
        Adapter.Return = () => SetScanMode(ShipReturnMode.Return);
        Adapter.ShowHardwareScanViews = deviceConfig.IsOrderEntryAssetBasedOnDevice && preferencesManager.PrefersHardwareScanner;

        UpdateScreen();
    }

    protected override void Refresh()
    {
        base.Refresh();
        UpdateScreen();
    }

    /// <summary>
    /// The order type may have changed since the screen was last shown, so whether returns are
    /// taken is read each time; a branch order ships only. The scan mode shows from the start (Ship).
    /// </summary>
    private void UpdateScreen()
    {
        var items = Action.OrderItems;
        Adapter.ShowReturnColumn = ShowReturns;
        Adapter.ShowReturnAllButton = ShowReturns && deviceConfig.IsReturnAllSupportedInOrderEntry;
        Adapter.ShowTableHeader = items.Any();
        Adapter.OrderItems = items;
        SetScanMode(ShowReturns ? currentScanMode : ShipReturnMode.Ship);

        Adapter.CanContinue = items.Any(i => i.HasAnyQuantity);
    }

    private void SetScanMode(ShipReturnMode mode)
    {
        currentScanMode = mode;
        Adapter.CurrentScanMode = mode;
    }

    private void UpdateItems(List<OrderItem> items)
    {
        // A modal closed without a result leaves the order's items as they were.
        if (items == null)
        {
            return;
        }

        Action.OrderItems = items;
        SaveCrashRecovery();
        UpdateScreen();
    }

    private async Task Scan()
    {
        UpdateItems(await navigationProvider.ShowModalAsync<List<OrderItem>>(Adapter, MobileViews.CreateOrderScan, EntryOptions, Action.OrderItems, false));
    }

    private async Task KeyIn()
    {
        UpdateItems(await navigationProvider.ShowModalAsync<List<OrderItem>>(Adapter, MobileViews.CreateOrderManualAssetEntry, EntryOptions, Action.OrderItems, false));
    }

    /// <summary>
    /// Without a line the product is chosen first (the customer's used product codes offered first
    /// where the device shows them); the quantities entered replace the product's line, or remove it.
    /// </summary>
    private async Task AddOrUpdateOrderItem(OrderItem orderItem)
    {
        var options = new ProductEntryOptions
        {
            ViewTitle = LocalizableStrings.AddByProductTitle,
            EntryMode = ShowReturns ? AssetEntryMode.ShipAndReturn : AssetEntryMode.ShipOnly,
            SupportRemoveProduct = true,
            RemoveProductButtonTitle = LocalizableStrings.RemoveProductTitle,
            RemoveProductPrompt = LocalizableStrings.RemoveProductPrompt,
            ProductQuantities = Action.OrderItems.ToProductQuantities(),
            Product = orderItem?.Product,
            SearchOptions = SearchOptions.ActiveProducts(Action.ActionId)
        };

        var usedProductCodes = deviceConfig.ShowUsedHolderProductCodesInOrderEntry;
        if (orderItem == null && usedProductCodes != ShowUsedHolderProductCodesInOrderEntryMode.Disabled)
        {
            options.SearchOptions.DefaultResults = await IoC.Resolve<HolderDefaultAssetsFinder>().GetDefaultItems(Action.Holder?.TId, Adapter,
                options.SearchOptions.ProductSearchTypes, usedProductCodes == ShowUsedHolderProductCodesInOrderEntryMode.ShowAllExceptEmpty);
        }

        var workflowType = orderItem == null ? SecondaryWorkflowType.ProductEntry : SecondaryWorkflowType.ProductSelectQuantity;
        var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, workflowType, options);
        if (result == null)
        {
            return;
        }

        if (result.IsProductRemovalRequested)
        {
            UpdateItems(Action.OrderItems.ExceptProduct(result.ProductToRemove).ToList());
            return;
        }

        var assets = result.NotScannedEntryResult?.Assets;
        var line = new OrderItem
        {
            Product = assets?.FirstOrDefault()?.ProductCode.NullOr(pc => new Product(pc))
                      ?? result.HardGoodEntry?.HardGoodProductCode.NullOr(hg => new Product(hg))
                      ?? result.ServiceItemEntry?.ServiceProductCode.NullOr(s => new Product(s)),
            ShipQuantity = assets != null ? assets.Shipped().Quantity() : result.HardGoodEntry?.Quantity ?? decimal.One,
            ReturnQuantity = assets?.Returned().Quantity() ?? 0
        };

        var items = Action.OrderItems.ExceptProduct(line.Product).ToList();
        if (line.HasAnyQuantity)
        {
            items.AddOrMerge(line);
        }

        UpdateItems(items);
    }

    /// <summary>
    /// Every product the order's customer holds is taken back (the customer is chosen here when the
    /// order has none yet): the product's return quantity becomes what the customer holds.
    /// </summary>
    private async Task ReturnAllItems()
    {
        var holder = Action.Holder;
        if (holder == null)
        {
            var picked = await navigationProvider.ShowModalAsync<ISearchResult>(Adapter, MobileViews.SearchableList, SearchOptions.HoldersForNonDeliveryActions(true)) as SearchItem;
            holder = picked?.RawObject as Holder;
            if (holder == null)
            {
                return;
            }
        }

        var response = await Adapter.ShowProgressIndicatorFor(() => IoC.Resolve<CustomersService>().GetProductsAtCustomer(holder.MId, false));
        if (response.IsInvalid)
        {
            Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.OtherRequestErrorMessage));
            return;
        }

        var items = Action.OrderItems;
        foreach (var product in response.Data ?? new List<ProductAtCustomerResult>())
        {
            var line = items.FirstOrDefault(i => i.Product?.ProductCode?.Id == product.ProductCode.Id);
            if (line == null)
            {
                items.Add(line = new OrderItem { Product = new Product(product.ProductCode) });
            }

            line.ReturnQuantity = product.Quantity;
        }

        Action.Holder = holder;
        Action.ReturnAllHolder = holder;
        UpdateItems(items);
    }

    /// <summary>
    /// The device's scanner adds the asset's product code in the current mode, as the scan screen
    /// does; a tag the lookup does not find is shown and changes nothing.
    /// </summary>
    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        var entryMode = currentScanMode;
        var asset = new AssetEntry
        {
            Tag = new Tag { Value = value.ScrubAsTagNumber(), EntryMethod = EntryMethod.Scanned, TagType = tagType },
            EnteredAt = DateTime.UtcNow,
            IsShip = entryMode == ShipReturnMode.Ship,
            ProductCode = DeliveryListController.UnidentifiedProductCode
        };
        var productCode = await lookupProductCodeByAssetService.Lookup(new ProductCodeLookupOptions
        {
            Asset = asset,
            EntryMode = entryMode,
            Adapter = Adapter,
            ErrorMessageAction = m =>
            {
                if (m.HasValue())
                {
                    Adapter.ShowToast(m);
                }
            }
        });
        if (productCode == null)
        {
            return;
        }

        var items = Action.OrderItems;
        items.AddOrMerge(new OrderItem
        {
            Product = new Product(new ProductCode { Id = productCode.Id, Name = productCode.Name, Description = productCode.Description }),
            ShipQuantity = asset.IsShip ? 1 : 0,
            ReturnQuantity = asset.IsShip ? 0 : 1
        });
        UpdateItems(items);
    }
}
