/*
 * Controller for entering assets during vendor receive. It sets how the adapter accepts scans and
 * adds a capacity label to entered asset items, caching that label per asset id. Before moving on,
 * generated-product-code receives are blocked when a lot number is required but missing.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core;
using System.Collections.Concurrent;

namespace TelviNix.Mobile.UI.Controllers
{
	public class VendorReceiveEnterAssetsWithProductCodeGenerationController :
		BaseEnterAssetsController<IVendorReceiveEnterAssetsWithProductCodeGenerationAdapter,
			VendorReceiveAction, VendorReceiveEnterAssetsWithProductCodeGenerationController>
	{
		/// <summary>
		/// Keyed by asset id. A null capacity is cached too, so each asset is looked up once for
		/// the controller's lifetime.
		/// </summary>
		private readonly ConcurrentDictionary<int, string> capacityDisplayCache;
		private readonly DeviceConfig deviceConfig;
		
		public VendorReceiveEnterAssetsWithProductCodeGenerationController(IVendorReceiveEnterAssetsWithProductCodeGenerationAdapter adapter)
			: base(adapter)
		{
			this.capacityDisplayCache = new ConcurrentDictionary<int, string>();
			// Read once at construction, so ValidateNextAsync sees this snapshot.
			this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
		}

		protected override async Task InitializeAsync()
		{
			// These adapter settings come after base initialization, so they win over any values
			// the base assigns.
			await base.InitializeAsync();

			Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
			Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;

			Adapter.EnteredItemFormatter = new EnteredItemFormatter 
			{
				AdditionalDataFuncs = new List<Func<IEnteredItem, string?>>
				{
					RetrieveCapacityForDisplay
				}
			};
		}

		/// <summary>
		/// Returns null for non-asset entries, for assets without an id, and for assets with no
		/// capacity value.
		/// </summary>
		private string? RetrieveCapacityForDisplay(IEnteredItem enteredItem)
		{
			if (enteredItem is AssetEntry assetEntry)
			{
				if (assetEntry.AssetId != null)
				{
					var capacity = capacityDisplayCache.GetOrAdd(assetEntry.AssetId.Value, a =>
					{
						// The capacity custom asset info entry's display value is shown as
						// capacity.
						var customInfo = assetEntry.GetCustomAssetInfo(CustomAssetInfoTypeIds.Capacity);
						return customInfo?.DisplayValue;
					});
					
					if (capacity.HasValue()) {
						return LocalizableStrings.CapacityLabelWithValue.FormatUsing(capacity);
					}
				}
			}

			return null;
		}

		protected override async Task<bool> ValidateNextAsync()
		{
			if (deviceConfig.VendorReceiveType == VendorReceiveTypes.GeneratedProductCode)
			{
				var lotNumberConfig = LotNumberConfig.CreateFromAction(Action);
	            // A null or empty lot-number tag fails only when the lot-number config marks it
	            // required.
	            if (lotNumberConfig.IsRequired && !Action.GetActionData<ScannedItem>(ActionDataType.LotNumber).TagValueOrDefault().HasValue())
				{
					await Adapter.ShowErrorMessageAsync(LocalizableStrings.LotNumberRequiredPleaseGoBack);
					// Returns without calling base validation.
					return false;
				}
			}

			return await base.ValidateNextAsync();
		}
	}
}
