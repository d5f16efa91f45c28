/*
 * Lets the user pick the product to load by barcode scan or search, and turns that pick into the
 * load line items stored in the workflow options. A child component controller does the search and
 * scanning and calls ProductSelected with the chosen item. ProductSelected routes asset product
 * codes through IsSelectedProductAllowed's option and device-config checks and hard goods through
 * an external-picking check. It reuses matching existing line items rather than adding new ones.
 * The continue button depends on whether any line items are selected.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectProductForLoadController : BaseSecondaryWorkflowController<ISelectProductForLoadAdapter, SelectProductForLoadController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly SelectProductForLoadOptions options;
        private readonly IsNotBulkTankSpecification isNotBulkTankSpecification;
        private readonly IsNotFullyTrackedProductCodeSpecification isNotFullyTrackedProductCodeSpecification;
        private readonly CustomInfoRepository customInfoRepository;
        /// <summary>
        /// Write-only: each selection stores its lot number in workflow data under
        /// "ScannedLotNumber", including an empty string when the item carries none.
        /// </summary>
        private string LotNumber { set
            {
                Workflow.SetData("ScannedLotNumber", value);
            }
        }
        /// <summary>
        /// Created in InitializeAsync; hardware scans are forwarded to it, so it must exist before
        /// the first scan arrives.
        /// </summary>
        private SelectOwnerFlagAndProductComponentController componentController;
        public SelectProductForLoadController(ISelectProductForLoadAdapter adapter)
                : base(adapter)
        {
            options = Workflow.GetData<SelectProductForLoadOptions>(Workflow.WorkflowOptionsKey) ?? new SelectProductForLoadOptions();
            isNotFullyTrackedProductCodeSpecification = IoC.Resolve<IsNotFullyTrackedProductCodeSpecification>();
            isNotBulkTankSpecification = IoC.Resolve<IsNotBulkTankSpecification>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            customInfoRepository = IoC.Resolve<CustomInfoRepository>();
        }
        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            await base.InitializeAsync();
            // Continue stays off until ProductSelected sets a selection that ValidateNext accepts.
            Adapter.CanContinue = false;
            Adapter.ViewTitle = LocalizableStrings.SelectProductTitle;
            // Owner flags are not collected here, so the owner-flag callback below does nothing;
            // only product selection matters.
            var componentOptions = new SelectOwnerFlagAndProductCodeOptions
            {
                CollectOrderItemOwnerFlag = false,
                ProductSearchOptions = options.SearchOptions
            };
            componentController = new SelectOwnerFlagAndProductComponentController(
                Adapter.SelectOwnerFlagAndProductComponent,
                    parentAdapter: Adapter,
                    options: componentOptions,
                    productSelected: ProductSelected,
                    ownerFlagSelected: _ => {});

            await componentController.Initialize(InitializationModes.InitAll);
        }
        protected override async Task HardwareScanReceived(string value, TagType tagType)
            => await componentController.HardwareScanReceived(value, tagType);

        private void ProductSelected(SearchItem item)
        {
            // A null item or an item with no product becomes (null, empty), which still overwrites
            // any earlier scanned lot number.
            var (product, lotNumber) = item?.RawObjectAsProduct ?? (null, string.Empty);
            LotNumber = lotNumber;
            // If the item is not a Product, its raw object may itself be a ProductCode or a
            // HardGoodProductCode.
            var productCode = product?.ProductCode ?? item?.RawObject as ProductCode;
            var hardGoodProductCode = product?.HardGoodProductCode ?? item?.RawObject as HardGoodProductCode;
            // Neither kind of code found: the selection and continue state are left unchanged.
            if(productCode is null && hardGoodProductCode is null) return;
            if(productCode is not null)
            {
                if(!IsSelectedProductAllowed(productCode))
                {
                    // A rejected product clears the selection and saves the options to the
                    // workflow so continue turns off.
                    options.SelectedLineItems = null;
                    SetOptions();
                    return;
                }
                // Existing asset lines for the same product code id are reselected so they get
                // edited rather than duplicated; e.g. two existing lines for id 7 both become the
                // selection, otherwise one new line is created.
                var existingLines = options.ExistingLineItems
                    .Where(li => li.IsAssetLineItem && li.ProductCode.Id == productCode.Id);
                options.SelectedLineItems = existingLines.Any() ? existingLines : new[]{ new LoadLineItem { ProductCode = productCode } };
            }
            else
            {
                // Externally picked hard goods can't be changed unless the device allows it; the
                // toast is shown and the previous selection is kept.
                if(deviceConfig.IsHardGoodsPickedExternally && !deviceConfig.AllowUpdatingExternallyPickedHardGoods)
                {
                    Adapter.ShowToast(LocalizableStrings.HardGoodsSortTripDoneExternallyCannotBeUpdated);
                    return;
                }
                var existingLines = options.ExistingLineItems
                    .Where(li => li.IsHardGoodsLineItem && li.HardGoodProductCode.Id == hardGoodProductCode.Id);
                var selectedLines = existingLines.Any() ? existingLines : new[]{ new LoadLineItem { HardGoodProductCode = hardGoodProductCode } };
                options.SelectedLineItems = selectedLines;
            }
            Adapter.CanContinue = ValidateNext();
        }

        private void SetOptions()
        {
            Workflow.SetData(Workflow.WorkflowOptionsKey, options);
            Adapter.CanContinue = ValidateNext();
        }

        protected override bool ValidateNext() => options.SelectedLineItems.HasItems();

        /// <summary>
        /// Runs three checks in order and stops at the first failure, which shows its own toast:
        /// externally sorted products, bulk tanks, then fully tracked products. Each check applies
        /// only when its option is switched on; the first two also depend on device settings.
        /// </summary>
        private bool IsSelectedProductAllowed(ProductCode productCode)
        {
            if(options.DisallowExternallyPickedItems && !deviceConfig.AllowUpdatingExternallyPickedAssets && IsSortTripDoneInExternalSystemFor(productCode.Id))
            {
                Adapter.ShowToast(LocalizableStrings.ProductCodeSortTripDoneExternallyCannotBeUpdated);
                return false;
            }
            if (options.DisallowBulkTanks && deviceConfig.IsTrackingBulkTanks)
            {
                var bulkTankResult = isNotBulkTankSpecification.IsSatisfiedBy(productCode);
                if (bulkTankResult.IsInvalid)
                {
                    Adapter.ShowToast(bulkTankResult.ErrorMessage);
                    return false;
                }
            }
            if(!options.DisallowFullyTrackedProducts) return true;
            // The fully tracked check gets the current action's working location, which may be
            // null when no action is active.
            var result = isNotFullyTrackedProductCodeSpecification.IsSatisfiedBy(productCode, AppData.CurrentAction?.WorkingLocationId);
            if (result.IsValid) return true;
            Adapter.ShowToast(result.ErrorMessage);
            return false;
        }

        /// <summary>
        /// True only when a custom info record of the external-sort type exists for the product
        /// code and its first entry's boolean value is true; no record, an empty result or a null
        /// value all give false.
        /// </summary>
        private bool IsSortTripDoneInExternalSystemFor(int productCodeId)
        {
            var externalTagInfo = customInfoRepository.GetByItemIdAndTypeId(productCodeId, CustomInfo.KnownTypes.IsSortTripDoneInExternalSystem);
            return (externalTagInfo?.FirstOrDefault()?.BooleanValue).GetValueOrDefault();
        }
    }
}
