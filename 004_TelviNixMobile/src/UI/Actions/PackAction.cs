/*
 * Drives the pack workflow. It either makes a new pack or adds to or updates the selected pack or
 * bundle. The constructor resolves the services and specifications, and it makes sure a product
 * code map exists. Asset entry is checked by pack-specific specifications. Saving runs the
 * pre-save processor's check and its processing before AssetsService creates the pack action. The
 * pack quantity is stored as action data. It comes from the selected pack, or is converted from a
 * bundle's quantity. That quantity fixes how many assets must be scanned before the flow can go
 * on, unless a temporary-tag merge skips entry altogether.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceStack;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using Microsoft.Maui.ApplicationModel;
using TelviNix.Mobile.Core.Processors;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions
{
	public class PackAction : BaseMakeBundleOrPackAction, IEnterAssetsAction, IPackAction, IAssignsFullProductCodes
	{
		private readonly AssetsService assetsService;
		private readonly DeviceConfig deviceConfig;
		private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;
		private readonly IPreferencesManager preferencesManager;
		private readonly IsNotCurrentlyInPackSpecification isNotCurrentlyInPackSpecification;
		private readonly IsAssetCompatibleWithOtherPackedAssetsSpecification isAssetCompatibleWithOtherPackedAssetsSpecification;
		private readonly IsPackedAssetWorkingPressureValidSpecification isPackedAssetWorkingPressureValidSpecification;
		private readonly PackDoesNotContainAssetsSpecification packDoesNotContainAssetsSpecification;
		private readonly PackActionPreSaveProcessor preSaveProcessor;

		/// <summary>
		/// This key is where the pack quantity is kept in the action data, in place of the dynamic
		/// form.
		/// </summary>
		private const string PackQuantityStateKey = "PackAction_PackQuantity";

		private static class PackSubActions
		{
			public const int MakePack = 18;
			public const int AddToPack = 19;
			public const int UpdatePack = 21;
		}

		public PackAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
		{
			assetsService = IoC.Resolve<AssetsService>();
			customAssetInfoOptionsRepository = IoC.Resolve<CustomAssetInfoOptionsRepository>();
			deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
			preferencesManager = IoC.Resolve<IPreferencesManager>();
			preSaveProcessor = IoC.Resolve<PackActionPreSaveProcessor>();

			isNotCurrentlyInPackSpecification = IoC.Resolve<IsNotCurrentlyInPackSpecification>();
			// These two specifications are built with this action, so they can check each entered
			// asset against the pack's current state. The other specifications come from IoC.
			isAssetCompatibleWithOtherPackedAssetsSpecification = new IsAssetCompatibleWithOtherPackedAssetsSpecification(this);
			isPackedAssetWorkingPressureValidSpecification = new IsPackedAssetWorkingPressureValidSpecification(this);
			packDoesNotContainAssetsSpecification = IoC.Resolve<PackDoesNotContainAssetsSpecification>();

			// This ensures the product code map is at least an empty list when it has not been
			// set.
			InitializeIfNotSet(ActionDataType.ProductCodeMap, new List<ProductCodeMapValue>());
		}

		/// <summary>
		/// The AssetFamily for the Pack's ProductCode. Delegates to GetActionData for persistence.
		/// </summary>
		public AssetFamily? AssetFamily => GetActionData<AssetFamily?>(ActionDataType.AssetFamily);


		/// <summary>
		/// The ProductCodeMap for BulkAssignFullProductCodesMixin. Delegates to GetActionData for persistence.
		/// </summary>
		public List<ProductCodeMapValue>? ProductCodeMap => GetActionData<List<ProductCodeMapValue>?>(ActionDataType.ProductCodeMap);

		protected override IEnumerable<ISpecification<EnteredAssetData>> EnteredAssetSpecifications => base.EnteredAssetSpecifications.Concat(new ISpecification<EnteredAssetData>[]
		{
			isNotCurrentlyInPackSpecification,
			isAssetCompatibleWithOtherPackedAssetsSpecification,
			isPackedAssetWorkingPressureValidSpecification
		});

		/// <summary>
		/// The check that the pack holds no assets is added only when no temporary tag was scanned.
		/// A temporary-tag flow may select a pack that already has contents.
		/// </summary>
		public override IEnumerable<ISpecification<AssetSearchResult>> ValidAssetSelectionSpecifications => 
			TemporaryTypeTagScanned == TemporaryTagType.None 
				? base.ValidAssetSelectionSpecifications.Append(packDoesNotContainAssetsSpecification) 
				: base.ValidAssetSelectionSpecifications;

		// Unified pre-check for pack save
		public override async Task<bool> ValidateSave(IActionAdapter adapter)
		{
			// The processor's check runs first and stops the save on failure, so the base
			// validation never runs for a save it rejects.
			if (!await preSaveProcessor.CanSave(this, adapter))
				return false;
			return await base.ValidateSave(adapter);
		}

		// Unified logic for pack save processing
		public override void BeforeSave()
		{
			// The base pre-save steps run before the pack processor, so the processor works on the
			// state that base leaves.
			base.BeforeSave();
			// When we convert a bundle to a pack, there's actually no pack assets being saved, just target bundle assets with a selected asset of a bundle to which we're adding assets.
			// So, do not try to put barcodes into sub asset barcodes.
			preSaveProcessor.ProcessAction(this);
		}

		public override async Task SaveAsync(ServerConfiguration serverConfig)
		{
			var requestedLocationTId = preferencesManager.AuthenticationSession.DefaultLocationTId ?? 0;
			await assetsService.CreatePackAction(this, requestedLocationTId);
		}

		public override bool CanNavigateTo(WorkflowStep step)
		{
			// In a transfer that already has a merge target, the steps for choosing and
			// identifying an asset are skipped, because the asset is known.
			var skipAssetSelectionStep = IsTransfer && SelectedOldAssetForMerge != null
			        && step.View is MobileViews.ChooseAsset or MobileViews.CollectBarcodeAndSerial or MobileViews.EnterKeyFields;
			if (skipAssetSelectionStep)
				return false;

			// When scanning an asset to add to a bundle, we need to skip EnterAssets
			if (step.View == MobileViews.EnterAssets && TemporaryTypeTagScanned != TemporaryTagType.None && SelectedOldAssetForMerge != null)
				return false;
			
			// These skip rules run before the base rules, so they apply even where base would
			// allow the step.
			if (!base.CanNavigateTo(step)) return false;

			if (step.View == MobileViews.SelectOwnerHolder)
			{
				// As in the bundle flow, a hidden owner-holder step also clears any stored holder.
				if (deviceConfig.OwnerHolderSetting == OwnedByCustomerType.Disabled)
				{
					SetActionData(ActionDataType.OwnerHolder, (Holder) null);
					return false; // don't even bother asking
				}
				else
				{
					var selectedOwnership = GetActionData<Ownership>(ActionDataType.Ownership);
					if (selectedOwnership.OwnershipTypeId != OwnershipTypes.CustomerOwned)
					{
						SetActionData(ActionDataType.OwnerHolder, (Holder) null);
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// The minimum and maximum are both the pack quantity, so exactly that many assets must be
		/// entered. With no quantity, both are 0. A new options object is built, and a new
		/// processor resolved, on each get.
		/// </summary>
		public EnterAssetsOptions EnterAssetsOptions => new EnterAssetsOptions
		{
			ScanOptions = new AssetsEntryOptions
			{
				AssetClassificationStrategy = AssetClassificationStrategy.NotRequired,
				AssetEntryProcessor = IoC.Resolve<PackedAssetEntryProcessor>(),
				EntryMode = AssetEntryMode.IgnoreDirection,
				LookupType = LookupTypes.AddToPack,
				MaxEntryQuantity = ContainedAssetQuantityAsInt,
				MinEntryQuantity = ContainedAssetQuantityAsInt, // Can't have ere quantity and not enough serial numbers
				RequireAssetToBeFound = true,
				Title = LocalizableStrings.AddPackedAssetsTitle,
				PreferredKeyInMode = KeyInMode.BarcodeOnly,
				DisableTrackNumRangeValidation = true
			}
		};

		public bool DoesNotRequireAssets => false;
		public IEnumerable<(string, Func<IActionAdapter, EnterAssetsComponentController, Task>)> AdditionalMenuItems => null;

		/// <summary>
		/// The 'pack quantity' custom asset info
		/// </summary>
		public override int ContainedAssetQuantityCustomAssetInfoTypeId => CustomAssetInfoTypeIds.PackQuantity;
		
		/// <summary>
		/// This action does not persist the contained-asset quantity via the dynamic-form approach; instead the presenters
		/// call this, which persists as action data:
		/// </summary>
		public override string ContainedAssetQuantity
		{
			get => GetActionData<string>(PackQuantityStateKey);
			set => SetActionData(PackQuantityStateKey, value);
		}

		/// <summary>
		/// Similar to asset-level Asset.PackCount
		/// </summary>
		public int ContainedAssetQuantityAsInt => ContainedAssetQuantity?.ToInvariantNullableInteger() ?? 0;
		
		/// <summary>
		/// Subscribes to the parent class to 'read' an asset's contained asset quantity
		/// </summary>
		/// <param name="selectedAsset"></param>
		protected override void AfterSelectedAssetSet(TelviNix.Mobile.Models.AssetSearchResult? selectedAsset)
		{
			base.AfterSelectedAssetSet(selectedAsset);
			// A pack is checked before a bundle, so an asset flagged as both takes its pack
			// quantity.
			if (selectedAsset == null) return;
			if (selectedAsset.IsPack)
			{
				SetPackQuantity(selectedAsset);
				return;
			}

			if (selectedAsset.IsBundle)
			{
				TryConvertBundleQuantityToPackQuantity(selectedAsset);
			}
		}

		private void SetPackQuantity(TelviNix.Mobile.Models.AssetSearchResult selectedAsset)
		{
			var packCount = selectedAsset?.GetCustomAssetInfoValueFor(CustomAssetInfoTypeIds.PackQuantity);
			// The current quantity is overwritten only when the selected pack has a pack quantity.
			// Otherwise the earlier value stays.
			if (packCount.HasValue())
			{
				ContainedAssetQuantity = packCount;
			}
		}

		private void TryConvertBundleQuantityToPackQuantity(TelviNix.Mobile.Models.AssetSearchResult selectedAsset)
		{
			var bundleCountString = selectedAsset?.GetCustomAssetInfoValueFor(CustomAssetInfoTypeIds.BundleQuantity);
			if (bundleCountString.IsNullOrEmpty()) return;

			var packQuantitiesOptions = customAssetInfoOptionsRepository.GetOptionsByTypeId(CustomAssetInfoTypeIds.PackQuantity);
			// The bundle quantity has to become one of the allowed pack quantity options. A
			// case-insensitive match on the option text is tried first, and the stored value of
			// that option is used.
			var exactMatch = packQuantitiesOptions.FirstMatchingTextValue(bundleCountString, StringComparison.OrdinalIgnoreCase);
			if (exactMatch != null)
			{
				ContainedAssetQuantity = exactMatch.ValueToStore;
				return; // Could be a lot of entries in this
			}

			// If the text does not match, the bundle count is matched as an integer against the
			// options. If neither matches, the quantity is left unchanged.
			var numberMatch = packQuantitiesOptions.FirstMatchingValueAsInteger(bundleCountString);
			if (numberMatch != null)
			{
				ContainedAssetQuantity = numberMatch.ValueToStore;
			}
		}
		
		public override string CannotEditRegularAssetMessage => LocalizableStrings.CannotEditNonBundleOrPackAssets;

		public override bool SupportsBundles => true;
		public override bool SupportsPacks => true;
		public override bool AlwaysShowPossibleAssets => false;

		public FullProductCodeAssignmentOptions FullProductCodeAssignmentOptions => new FullProductCodeAssignmentOptions
		{
			CanCollectPressure = false,
			ShouldValidateWorkingPressure = false,
			FullProductCodeSelectionPrompt = LocalizableStrings.ViewTitleSelectFullProductCodeForPack
		};

		public override IEnumerable<int> ComputedSubActionIds
		{
			get
			{
				// With a selected asset, the ids are UpdatePack and AddToPack. Without one, they
				// are MakePack and AddToPack.
				if (SelectedAsset != null)
					return new[] { PackSubActions.UpdatePack, PackSubActions.AddToPack };
				return new[] { PackSubActions.MakePack, PackSubActions.AddToPack };
			}
		}
		
		/// <summary>
		/// The flow can continue when the entered assets exactly match the pack quantity, for
		/// example 6 assets for a quantity of "6". It can also continue in a temporary-tag merge,
		/// which matches the EnterAssets skip in CanNavigateTo.
		/// </summary>
		public bool CanContinueFromEnterAssets => Assets.Count() == ContainedAssetQuantityAsInt || (TemporaryTypeTagScanned != TemporaryTagType.None && SelectedOldAssetForMerge != null);
	}
}
