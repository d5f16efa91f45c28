/*
 * Runs a step in which the user picks a product and, when the workflow options ask for it, an
 * order-item owner flag. Both choices are kept in the workflow's shared data rather than in
 * fields. Initialization builds a component controller that takes two callbacks, and hardware
 * scans are passed on to that component. Each callback updates the workflow data and then
 * recomputes whether Continue is enabled. Subclasses can react to a chosen product, or reject
 * product codes, through virtual hooks.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers;

public abstract class BaseSelectProductController<TController>(ISelectProductAdapter adapter) : BaseSecondaryWorkflowController<ISelectProductAdapter, TController>(adapter) where TController : BaseSelectProductController<TController>
{
    private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
    /// <summary>
    /// Read from workflow data on every access, not cached.
    /// </summary>
    private ISelectProductOptions options => Workflow.GetData<ISelectProductOptions>(Workflow.WorkflowOptionsKey);
    private SelectOwnerFlagAndProductComponentController? componentController;

    #region Setup

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

        await base.InitializeAsync();
        Adapter.CanContinue = false;
        Adapter.ViewTitle = options.ViewTitle.ValueOr(LocalizableStrings.ViewTitleAddNotScannedAssets);

        var componentOptions = new SelectOwnerFlagAndProductCodeOptions
        {
            CollectOrderItemOwnerFlag = options.CollectOrderItemOwnerFlag,
            ProductSearchOptions = options.SearchOptions
        };
        // The component reports the user's choices back through ProductSelected and
        // OwnerFlagSelected.
        componentController = new(Adapter.SelectOwnerFlagAndProductComponent, Adapter, componentOptions, ProductSelected, OwnerFlagSelected);
        await componentController.Initialize();

        // When an owner flag is required, the repository default is pre-filled and shown by its
        // accounting code. Continue stays off until a callback runs Validate.
        if (options.CollectOrderItemOwnerFlag)
        {
            OwnerFlag = orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
            componentController.OwnerFlagDisplayText = OwnerFlag?.AccountingCode;
        }
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        // Relies on InitializeAsync having created the component.
        await componentController!.HardwareScanReceived(value, tagType);
    }

    #endregion

    #region Properties

    protected OrderItemOwnerFlag? OwnerFlag
    {
        get => Workflow.GetData<OrderItemOwnerFlag>(WorkflowData.OrderItemOwnerFlag);
        set => Workflow.SetData(WorkflowData.OrderItemOwnerFlag, value);
    }

    protected Product? Product
    {
        get => Workflow.GetData<Product>(WorkflowData.Product);
        set => Workflow.SetData(WorkflowData.Product, value);
    }

    #endregion

    #region Events

    private void OwnerFlagSelected(OrderItemOwnerFlag? ownerFlag)
    {
        OwnerFlag = ownerFlag;
        Validate();
    }

    private void ProductSelected(SearchItem? item)
    {
        // A null selection leaves the previously stored product in place.
        if (item is null)
            return;  // nothing selected

        var product = item.RawObjectAsProduct.Item1;
        // With the default hook, any non-null code passes, because IsInvalidProductCodeSelection
        // only returns true for null. When an override rejects a code, the method returns and
        // nothing is stored or validated.
        if ((product.ProductCode is not null) && IsInvalidProductCodeSelection(product.ProductCode))
            return;

        Product = product;
        // The subclass hook runs after the product is stored, so it can read Product.
        OnProductSelected(product);
        Validate();
    }

    protected virtual void OnProductSelected(Product product) { }

    #endregion

    private void Validate()
    {
        Adapter.CanContinue = IsValid;
    }

    protected virtual bool IsInvalidProductCodeSelection(ProductCode productCode)
    {
        return productCode is null;
    }

    protected override bool ValidateNext()
    {
        return IsValid;
    }

    /// <summary>
    /// For example, if CollectOrderItemOwnerFlag is false, only Product.IsValid counts. If it is
    /// true and no flag is set, the result is false even with a valid product.
    /// </summary>
    protected virtual bool IsValid => (Product?.IsValid ?? false) && (!options.CollectOrderItemOwnerFlag || OwnerFlag is not null);
}
