/*
 * Holds the checks that the offline and online paperless-delivery lookup services run after a
 * lookup returns an asset. Each check may ask the user to confirm through the adapter, and a
 * declined prompt tells the caller to drop the asset. The device configuration is read once, at
 * construction, and reused for every check.
 */
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;
using ServiceStack;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services.Validators;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.UI.Controllers.Services;

public abstract class PaperlessDeliveryAssetLookupServiceBase
{
	protected readonly IAdapter Adapter;
	protected readonly AssetsEntryOptions AssetEntryOptions;
	protected readonly DeviceConfig DeviceConfig;

	protected PaperlessDeliveryAssetLookupServiceBase( IAdapter adapter, AssetsEntryOptions assetEntryOptions )
	{
		Adapter = adapter;
		AssetEntryOptions = assetEntryOptions;
		DeviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
	}

	/// <summary>
	/// Returns false only when the device setting is on, the asset is not a ship, its holder
	/// differs from the order's holder and the user answers No. With no delivery action the order
	/// side is null, so the prompt shows unless the asset's holder is also null. The result must
	/// carry an asset.
	/// </summary>
	protected async Task<bool> ValidateReturnFromAssetWithOtherCustomer( ItemEntryResult itemEntryResult, DeliveryAction deliveryAction )
	{
		if( DeviceConfig.WarnWhenReturningAssetsLocatedWithAnotherCustomer && !itemEntryResult.Asset.IsShip && itemEntryResult.Asset.HolderId != deliveryAction?.Order.HolderId )
		{
			if( !await Adapter.ConfirmAsync( LocalizableStrings.ConfirmReturnAssetsFromOtherCustomerTitle, LocalizableStrings.ConfirmReturnAssetsFromOtherCustomer, LocalizableStrings.Yes, LocalizableStrings.No ) )
				return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true when the asset should be left out. A single validator built from the order's
	/// reserved assets checks the asset first. If the asset is a container, it then checks each
	/// asset inside it.
	/// </summary>
	protected async Task<bool> ShouldNotAddReservedAsset( AssetEntry assetEntry, DeliveryAction action )
	{
		var orderReservedAssets = action.ReservedAssets;
		var reservedAssetValidator = new ReservedAssetValidator( Adapter, AssetEntryOptions, orderReservedAssets );
		if( await reservedAssetValidator.ShouldNotAddAsset( assetEntry ) )
			return true;
		if( assetEntry is ContainerEntry containerEntry )
		{
			var invalidReservedAssets = new List<AssetEntry>();
			foreach( var containedAsset in containerEntry.AssetsInContainer )
			{
				if( await reservedAssetValidator.ShouldNotAddAsset( containedAsset ) )
					invalidReservedAssets.Add( containedAsset );
			}

			if( invalidReservedAssets.Any() )
			{
				// If contained assets A and B both fail, their display names are joined as "A, B"
				// into one confirmation message rather than one prompt each.
				var invalidAssetsMessage = invalidReservedAssets.Select( a => a.DisplayName ).Join( ", " );
				var message = LocalizableStrings.ContainerAssetNotReservedConfirmMessageX0.FormatUsing( invalidAssetsMessage );

				// Answering Yes keeps the container together with the failed assets, and the
				// method then returns false.
				if( !await Adapter.ConfirmAsync( LocalizableStrings.AssetNotReservedConfirmTitle, message, LocalizableStrings.Yes, LocalizableStrings.No ) )
					return true;
			}
		}

		return false;
	}
}
