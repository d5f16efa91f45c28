/*
 * Drives the make-bundle workflow. The constructor resolves the services it needs from IoC.
 * SaveAsync sends the action to AssetsService with the session's default location, or 0 when the
 * session has none. CanNavigateTo decides whether the owner-holder step is shown, and clears any
 * stored holder when it hides that step. The bundle quantity is kept in the dynamic form as custom
 * asset info. When a temporary-tag scan picks an existing pack to merge into, the action can be
 * handed over to a pack action through a transfer request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Core.Processors;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.UI.Actions
{
	public class MakeBundleAction : BaseMakeBundleOrPackAction
	{
		private readonly AssetsService assetsService;
		private readonly DeviceConfig deviceConfig;

		private readonly IPreferencesManager preferencesManager;

		public MakeBundleAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
		{
			assetsService = IoC.Resolve<AssetsService>();
			deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
			this.preferencesManager = IoC.Resolve<IPreferencesManager>();
		}

		public override async Task SaveAsync(ServerConfiguration serverConfig)
		{
			// A missing default location becomes 0, so the service always receives a number.
			var requestedLocationTId = preferencesManager.AuthenticationSession.DefaultLocationTId ?? 0;
			await assetsService.CreateMakeBundleAction(this, requestedLocationTId);
		}

		public override bool CanNavigateTo(WorkflowStep step)
		{
			// Base rules run first, so this method can only narrow the steps that base allows.
			if (!base.CanNavigateTo(step)) return false;

			if (step.View == MobileViews.SelectOwnerHolder)
			{
				if (deviceConfig.OwnerHolderSetting == OwnedByCustomerType.Disabled)
				{
					// The holder is cleared, not just skipped, so a holder chosen earlier cannot
					// be saved with the bundle.
					SetActionData(ActionDataType.OwnerHolder, (Holder) null);
					return false; // don't even bother asking
				}
				else
				{
					var selectedOwnership = GetActionData<Ownership>(ActionDataType.Ownership);
					// Any ownership type other than CustomerOwned hides the step and wipes the
					// holder, in the same way as the disabled setting.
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
		/// The 'bundle quantity' custom asset info
		/// </summary>
		public override int ContainedAssetQuantityCustomAssetInfoTypeId => CustomAssetInfoTypeIds.BundleQuantity;

		/// <summary>
		/// The quantity is read from and written to the dynamic form field tied to the
		/// BundleQuantity custom asset info type, so form edits and this property always agree.
		/// </summary>
		public override string ContainedAssetQuantity
		{
			get => GetCustomAssetInfoValueFromDynamicFormByType(CustomAssetInfoTypeIds.BundleQuantity);
			set => SetDynamicFormFieldValueFromCustomAssetInfo(CustomAssetInfoTypeIds.BundleQuantity, value);
		}

		/// <summary>
		/// The number of assets in the bundle, as entered on the form.
		/// </summary>
		public string BundleQuantity => ContainedAssetQuantity;
		
		public override string CannotEditRegularAssetMessage => LocalizableStrings.CannotEditNonBundleAssets;


		public override bool SupportsBundles => true;

		public override bool SupportsPacks
		{
			get
			{
				// A bundle can't be created with a pack
				return TemporaryTypeTagScanned != TemporaryTagType.None;
			}
		}

		public override bool AlwaysShowPossibleAssets => false;

		/// <summary>
		/// This is true only when a temporary tag was scanned and the asset chosen for merge is a
		/// pack. A merge target that is a bundle, or none at all, keeps the flow in this action.
		/// </summary>
		public bool ShouldRedirectToPackAction => TemporaryTypeTagScanned != TemporaryTagType.None && SelectedOldAssetForMerge?.IsPack == true;
		
		/// <summary>
		/// Builds the hand-off that carries this action's selections into a pack action, so the
		/// user does not enter them again.
		/// </summary>
		public TransferActionRequest CreatePackRedirectRequest()
		{
			var request = new TransferActionRequest
			{
				ActionId = 63, // MakePack
				SelectedAsset = SelectedAsset,
				SelectedOldAssetForMerge = SelectedOldAssetForMerge,
				TemporaryTypeTagScanned = TemporaryTypeTagScanned,
				ScannedTemporaryTagValue = ScannedTemporaryTagValue,
				SerialNumber = CurrentSerialNumber,
				KeyFields = KeyFields.ToDictionary(k => k.Key, k => k.Value),
				Ownership = GetActionData<Ownership>(ActionDataType.Ownership),
				ProductCode = GetActionData<ProductCode>(ActionDataType.ProductCode),
				AssetFamily = GetActionData<AssetFamily>(ActionDataType.AssetFamily),
				CurrentTag = CurrentTag,
				InitialTag = CurrentTag?.TagValueOrDefault(),
				DynamicFormFields = State.DynamicFormFields?.ToDictionary(x => x.Key, x => x.Value)
			};
			return request;
		}

	}
}
