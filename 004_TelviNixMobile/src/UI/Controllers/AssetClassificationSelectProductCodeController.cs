/*
 * Drives the screen where the user searches for or scans a product code during asset
 * classification. On start it settles the owner flag, preselects any product code already in
 * workflow data, and hands hardware scans and selections to a searchable list component. Each
 * selection is checked for validity and against the not-bulk-tank rule, and Continue is enabled
 * only when the code is allowed. The code is written to workflow data under keys shared with the
 * details screen. GetResult fills the current asset entry with the product code and owner flag id,
 * and always marks it as not shipped.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using TelviNix.Mobile.Models;
    using Infrastructure;
    using Extensions;
    using Localization;
    using Data.Repositories.Reference;
    using UI.Adapters;
    using Enums;
    using Services;
    using Options;
    using Core.Specifications;

    public class AssetClassificationSelectProductCodeController : BaseSecondaryWorkflowController<ISelectAssetProductCodeAdapter, AssetClassificationSelectProductCodeController>
    {
        private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
        private readonly DeviceConfig deviceConfig;
        private readonly IsNotBulkTankSpecification isNotBulkTankSpecification;

        private SearchableListComponentController searchableListComponent;
        private AssetClassificationOptions options;
        /// <summary>
        /// Set by InitializeOwnerFlag and read by OwnerFlagIsAlreadyKnown.
        /// </summary>
        private bool clientOnlyHasOneOwnerFlag;

        public AssetClassificationSelectProductCodeController(ISelectAssetProductCodeAdapter adapter)
            : base(adapter)
        {
            orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            isNotBulkTankSpecification = IoC.Resolve<IsNotBulkTankSpecification>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            options = Workflow.GetData<AssetClassificationOptions>(Workflow.WorkflowOptionsKey);

            InitializeOwnerFlag();

            // For a returns-only delivery whose flag is already settled, by the line item or by a
            // single-flag client, the Next button is relabelled Done.
            if (OwnerFlagIsAlreadyKnown && options is DeliveryAssetClassificationOptions { ReturnsOnly: true })
            {
                Adapter.SetNextLabelToDone();
            }

            Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectProductCode;
            
            // The search options come from the configured product code search type and the current
            // action's id, which is null when there is no current action.
            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, SearchOptions.FromProductCodeSearchType(options.ProductCodeSearchType, AppData.CurrentAction?.ActionId));

            // Passing the stored product code's id preselects it when the screen is revisited, and
            // ItemSelected handles each selection.
            await searchableListComponent.Initialize(ItemSelected, selectedItemId: ProductCode?.Id);
        }

        private void InitializeOwnerFlag()
        {
            // Example: a count of 1 with no line item stores the only flag. A count of 3, or any
            // line item, sets the workflow flag to null so an earlier choice does not linger.
            clientOnlyHasOneOwnerFlag = orderItemOwnerFlagRepository.CountOwnerFlags() == 1;

            if (clientOnlyHasOneOwnerFlag && LineItem == null)
            {
                var clientFlag = orderItemOwnerFlagRepository.GetAll().First();
                OrderItemOwnerFlag = clientFlag;
            }
            else
            {
                OrderItemOwnerFlag = null;
            }
        }

        private bool OwnerFlagIsAlreadyKnown
        {
            get { return LineItem?.OrderItemOwnerFlag != null || clientOnlyHasOneOwnerFlag; }
        }

        private OrderLineItem LineItem
        {
            get { return Workflow.GetData<OrderLineItem>("AssetClassification_LineItem"); }
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await searchableListComponent.HardwareScanReceived(value, tagType);
        }

        private void ItemSelected(SearchItem item)
        {
            // Search items carry a product, or a (product, description) pair; the code is the
            // product's.
            var productCode = item?.RawObjectAsProductCode;
            // Continue is decided before the value is stored. The product code is saved even when
            // it is not allowed, and null is saved when the selection is cleared.
            Adapter.CanContinue = IsSelectedProductCodeAllowed(productCode);
            ProductCode = productCode;
        }

        private bool IsSelectedProductCodeAllowed(ProductCode productCode)
        {
            // Null or invalid codes are rejected without any message.
            if (productCode == null || !productCode.IsValid)
            {
                return false;
            }

            var satisfiedBy = isNotBulkTankSpecification.IsSatisfiedBy(productCode);

            // Codes that are not bulk tanks pass at once.
            if (satisfiedBy.IsValid)
            {
                return true;
            }

            // Bulk tanks are refused, with the specification's error shown as a toast, only for
            // delivery options that disallow them. Any other options accept them.
            if (options is DeliveryAssetClassificationOptions { DisallowBulkTanks: true })
            {
                Adapter.ShowToast(satisfiedBy.ErrorMessage);
                return false;
            }

            return true;
        }

        private ProductCode ProductCode
        {
            get { return Workflow.GetData<ProductCode>("AssetClassification_ProductCode"); }
            set { Workflow.SetData("AssetClassification_ProductCode", value); }
        }

        private OrderItemOwnerFlag OrderItemOwnerFlag
        {
            get { return Workflow.GetData<OrderItemOwnerFlag>("AssetClassification_OwnerFlag"); }
            set { Workflow.SetData("AssetClassification_OwnerFlag", value); }
        }

        protected override object GetResult()
        {
            var assetEntry = options.CurrentAsset;
            assetEntry.ProductCode = ProductCode;
            // The line item's flag takes precedence over the workflow flag, and if both are
            // missing the id is null.
            assetEntry.OrderItemOwnerFlagId = LineItem?.OrderItemOwnerFlag?.Id ?? OrderItemOwnerFlag?.Id;
            assetEntry.IsShip = false;
            return assetEntry;
        }
    }
}
