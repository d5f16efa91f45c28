/*
 * Lets the user pick the product code for an asset being classified during a delivery, then hands
 * that asset back to the workflow with the code, an owner flag, a ship flag and a line number.
 * InitializeAsync reads the classification options from workflow data and settles the owner flag.
 * It then builds a searchable list, which may be seeded with product codes already used at the
 * delivery's holder. Each pick goes through ItemSelected, which runs the validity, tracking-number
 * range and bulk-tank checks and stores the code in workflow data. GetResult then writes the
 * stored values onto the options' current asset.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
	public class SelectAssetProductCodeForDeliveryController : BaseSecondaryWorkflowController<Adapters.ISelectAssetProductCodeForDeliveryAdapter, SelectAssetProductCodeForDeliveryController>
	{
		private readonly Data.Repositories.Reference.OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
        private readonly Core.Specifications.IsNotBulkTankSpecification isNotBulkTankSpecification;
		private readonly Core.Specifications.RangedTrackNumRuleSpecification rangedTrackNumRuleSpecification;
		private readonly DeviceConfig deviceConfig;
		private readonly Core.HolderDefaultAssetsFinder holderDefaultAssetsFinder;
			
		private SearchableListComponentController searchableListComponent;
		private Options.DeliveryAssetClassificationOptions options;
		private bool clientOnlyHasOneOwnerFlag;
		/// <summary>
		/// Filled through ??= in InitializeAsync, so the holder lookup runs at most once per
		/// controller instance even if initialization runs again.
		/// </summary>
		private IEnumerable<Product> defaultProductCodes;
				
		private static Actions.DeliveryAction CurrentAction => AppData.CurrentAction as Actions.DeliveryAction;
				
		/// <summary>
		/// The order's holder wins over the action's own holder; the value is null when neither is
		/// set.
		/// </summary>
		private static int? CurrentDeliveryHolderId => CurrentAction.Order?.HolderId ?? CurrentAction.Holder?.TId;

		public SelectAssetProductCodeForDeliveryController(Adapters.ISelectAssetProductCodeForDeliveryAdapter adapter) : base(adapter)
        {
			this.orderItemOwnerFlagRepository = IoC.Resolve<Data.Repositories.Reference.OrderItemOwnerFlagRepository>();
			this.isNotBulkTankSpecification = IoC.Resolve<Core.Specifications.IsNotBulkTankSpecification>();
			this.rangedTrackNumRuleSpecification = IoC.Resolve<Core.Specifications.RangedTrackNumRuleSpecification>();
			this.deviceConfig = IoC.Resolve<Infrastructure.IDeviceConfigManager>().Current;
			this.holderDefaultAssetsFinder = IoC.Resolve<Core.HolderDefaultAssetsFinder>();
		}
		
		protected override async Task InitializeAsync()
		{
			Adapter.AcceptBarcodeHardwareScans = Enums.BarcodeHardwareScanAcceptance.WhenPreferred;
			await base.InitializeAsync();

			options = Workflow.GetData<Options.DeliveryAssetClassificationOptions>(Workflow.WorkflowOptionsKey);
			InitializeOwnerFlag(options.InitialOwnerFlag);

			if (OwnerFlagIsAlreadyKnown)
			{
				// The next label is set to done only when no owner flag choice is left and the
				// step is either returns-only or has a valid temporary-tag return scan.
				if (options.ReturnsOnly || options.HasValidReturnTemporaryTagScan)
					Adapter.SetNextLabelToDone();
			}

			Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectProductCode;
						
			var nsOptions = Options.SearchOptions.FromProductCodeSearchType(options.ProductCodeSearchType, AppData.CurrentAction?.ActionId);

			if (deviceConfig.ShowUsedHolderProductCodesInDelivery == ShowUsedHolderProductCodesInDeliveryMode.ShowAll || deviceConfig.ShowUsedHolderProductCodesInDelivery == ShowUsedHolderProductCodesInDeliveryMode.ShowAllExceptEmpty) 
			{ 
				// Empty assets are left out either by the ShowAllExceptEmpty mode itself or, under
				// ShowAll, when the device does not allow delivering empty assets.
				bool excludeEmpty = deviceConfig.ShowUsedHolderProductCodesInDelivery == ShowUsedHolderProductCodesInDeliveryMode.ShowAllExceptEmpty || !deviceConfig.AllowDeliveryOfEmptyAssets;

				defaultProductCodes ??= await holderDefaultAssetsFinder.GetDefaultItems(CurrentDeliveryHolderId, Adapter, options.ProductCodeSearchType, excludeEmpty);
				nsOptions.DefaultResults = defaultProductCodes;
			}

			searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, nsOptions);
			// Passes the product code already stored in workflow data, if any, as the initial
			// selection.
			await searchableListComponent.Initialize(ItemSelected, null, ProductCode?.Id );
		}

		private void InitializeOwnerFlag(OrderItemOwnerFlag initialOwnerFlag)
		{
            clientOnlyHasOneOwnerFlag = orderItemOwnerFlagRepository.CountOwnerFlags() == 1;

			// Example: with exactly one owner flag and no line item, that single flag is used.
			// With two flags, or when a line item exists, the flag starts null and falls back to
			// initialOwnerFlag when one is given.
			if (clientOnlyHasOneOwnerFlag && LineItem == null)
                OrderItemOwnerFlag = orderItemOwnerFlagRepository.GetAll().First();
			else
				OrderItemOwnerFlag = null;
			
            if (initialOwnerFlag != null && OrderItemOwnerFlag == null)
				OrderItemOwnerFlag = initialOwnerFlag;
		}

		private bool OwnerFlagIsAlreadyKnown => this.LineItem?.OrderItemOwnerFlag != null || clientOnlyHasOneOwnerFlag;

		private OrderLineItem LineItem => Workflow.GetData<OrderLineItem>("AssetClassification_LineItem");

		protected override async Task HardwareScanReceived(string value, TagType tagType)
		{
			await searchableListComponent.HardwareScanReceived(value, tagType);
		}

		private void ItemSelected(SearchItem item)
		{
			var productCode = item?.RawObjectAsProductCode;
			
			// CanContinue is computed before the code is stored, and the code is stored even when
			// it fails the checks. A null item stores null and blocks continuing.
			Adapter.CanContinue = IsSelectedProductCodeAllowed(productCode);
			this.ProductCode = productCode;
		}

		private bool IsSelectedProductCodeAllowed(ProductCode productCode)
		{
			if (productCode == null || !productCode.IsValid)
				return false;

			if (TrackNumRangeIsInvalid(productCode))
				return false;

			// Checks run in order: null or invalid, then tracking-number range, then bulk tank. A
			// bulk tank still passes unless options.DisallowBulkTanks is set, in which case the
			// specification's message is shown as a toast.
			var result = isNotBulkTankSpecification.IsSatisfiedBy(productCode);

			if (result.IsValid)
				return true;

			if (options.DisallowBulkTanks)
			{
				Adapter.ShowToast(result.ErrorMessage);
				return false;
			}

			return true;
		}

		private bool TrackNumRangeIsInvalid(ProductCode productCode)
		{
			// The candidate code is tried on a clone, so options.CurrentAsset keeps its product
			// code until GetResult.
			var asset = options.CurrentAsset.Clone(0);
			asset.ProductCode = productCode;

			if (!rangedTrackNumRuleSpecification.IsSatisfiedBy(asset))
			{
				Adapter.ShowToast(rangedTrackNumRuleSpecification.ErrorMessage);
				Adapter.CanContinue = false;
				return true;
			}

			return false;
		}

		private ProductCode ProductCode
		{
			get => Workflow.GetData<ProductCode>("AssetClassification_ProductCode");
			set => Workflow.SetData("AssetClassification_ProductCode", value);
		}

		private OrderItemOwnerFlag OrderItemOwnerFlag
		{
			get => Workflow.GetData<OrderItemOwnerFlag>("AssetClassification_OwnerFlag");
			set => Workflow.SetData("AssetClassification_OwnerFlag", value);
		}

		protected override object GetResult()
        {
			var currentAsset = options.CurrentAsset;
			currentAsset.ProductCode = ProductCode;
			// A flag already on the line item wins over the one chosen in this step. Without a
			// line item, LineNumber falls back to -1 and IsShip falls back to false when there is
			// no current action.
			currentAsset.OrderItemOwnerFlagId = LineItem?.OrderItemOwnerFlag?.Id ?? OrderItemOwnerFlag?.Id;
			currentAsset.IsShip = CurrentAction?.IsBranchTransfer ?? false;
            currentAsset.LineNumber = LineItem?.LineNumber ?? -1;
            return currentAsset;
		}
	}
}
