/*
 * Asks the server for a container to sort at the user's default location and maps the whole
 * response into a container entry. This covers its scanned assets, not-scanned items with
 * quantities, hard goods with quantities, alerts and the container-use-changing flag. Three
 * MapFrom overloads are chosen by element type inside the Select calls. The request runs inside
 * the adapter's progress indicator. Any scanner passed in is paused before the request and
 * restarted in finally.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class SimpleDeliverySortContainerLookupService : IAssetLookupService
{
	private readonly ContainersService containersService;
	private readonly IPreferencesManager preferencesManager;
	private readonly IVibrationProvider vibrationProvider;
	private readonly IAdapter adapter;
	public bool IsOnlineLookupDisabled => false;

	public SimpleDeliverySortContainerLookupService( IAdapter adapter )
	{
		containersService = IoC.Resolve<ContainersService>();
		preferencesManager = IoC.Resolve<IPreferencesManager>();
		vibrationProvider = IoC.Resolve<IVibrationProvider>();
		this.adapter = adapter;
	}

	public async Task<ItemEntryResult> LookupAsset( int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true )
	{
		// Read before the progress indicator starts. The session's default location must have a
		// value, or Value throws before any request is made.
		var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;
		return await adapter.ShowProgressIndicatorFor( async () =>
		{
			try
			{
				if( barcodeScanner != null )
					await barcodeScanner.Pause();

				if( notifyUser )
				{
					adapter.PlaySound( Sound.LookupStarted );
					if( preferencesManager.VibrationEnabled )
						vibrationProvider.ShortVibrate();
				}

				// The first argument is a fixed number and the two trailing flags are fixed true.
				// The action, the includeContainerChildren flag and the serial number play no part
				// in the request.
				var assetLookupResult = await containersService.GetContainerForSort( 88, tag.Value, locationId, true, true );
				if( assetLookupResult.IsInvalid )
					return new ItemEntryResult( assetLookupResult.ServerErrorOr( LocalizableStrings.AssetLookupGeneralErrorMessage ), success: false );

				// Each optional server list that is null becomes an empty list of the matching
				// entry type, so a container with no hard goods still gives an enumerable
				// HardGoodsInContainer.
				return new ItemEntryResult
				{
					Asset = new ContainerEntry
					{
						Tag = new Tag { Value = assetLookupResult.Data.Tag, EntryMethod = EntryMethod.Scanned },
						AssetId = assetLookupResult.Data.AssetTId,
						Container = new Container
						{
							AssetId = assetLookupResult.Data.AssetTId,
							Id = assetLookupResult.Data.ContainerTId
						},
						ProductCode = new ProductCode
						{
							Id = assetLookupResult.Data.ProductCode.TId,
							Name = assetLookupResult.Data.ProductCode.MId,
							Description = assetLookupResult.Data.ProductCode.Name
						},
						Ownership = new Ownership
						{
							Id = assetLookupResult.Data.Ownership.TId,
							Name = assetLookupResult.Data.Ownership.Name
						},
						HasChildrenOnServer = assetLookupResult.Data.HasChildren,
						AssetsInContainer = assetLookupResult.Data.Assets?.Select( MapFrom ).ToList() ?? new List<AssetEntry>(),
						NotScannedAssetsInContainer = assetLookupResult.Data.NotScannedAssets?.Select( MapFrom ).ToList() ?? new List<NotScannedAssetEntry>(),
						HardGoodsInContainer = assetLookupResult.Data.HardGoods?.Select( MapFrom ).ToList() ?? new List<HardGoodEntry>(),
						Alerts = assetLookupResult.Data.Alerts?.Select( MapAlertFrom ).ToList() ?? new List<AssetAlert>(),
						EnteredAt = DateTime.UtcNow,
						IsContainerUseChanging = assetLookupResult.Data.IsContainerUseChanging
					}
				};
			}
			finally
			{
				// Runs on success, on an invalid result and on an exception alike, so the scanner
				// always resumes.
				if( barcodeScanner != null )
					await barcodeScanner.Start();
			}
		} );
	}

	/// <summary>
	/// Maps a hard good to its product code id and name plus its quantity.
	/// </summary>
	private static HardGoodEntry MapFrom( ContainerResultHardGoodItemWithQuantity containerHardGood )
	{
		return new HardGoodEntry
		{
			HardGoodProductCode = new HardGoodProductCode
			{
				Id = containerHardGood.ProductCodeTId,
				Name = containerHardGood.ProductCodeName
			},
			Quantity = containerHardGood.Quantity
		};
	}

	/// <summary>
	/// Not-scanned items carry only a product code and a quantity, with no tag or asset id.
	/// </summary>
	private static NotScannedAssetEntry MapFrom( ContainerResultItemWithQuantity containerNs )
	{
		return new NotScannedAssetEntry
		{
			ProductCode = new ProductCode
			{
				Id = containerNs.ProductCodeTId,
				Name = containerNs.ProductCodeName
			},
			Quantity = containerNs.Quantity
		};
	}

	/// <summary>
	/// The contained asset's tag is marked Scanned even though it comes from the server. EnteredAt
	/// is taken separately for each mapped asset.
	/// </summary>
	private static AssetEntry MapFrom( ContainerResultAsset containerAsset )
	{
		return new AssetEntry()
		{
			AssetId = containerAsset.AssetTId,
			Tag = new Tag { Value = containerAsset.Tag, EntryMethod = EntryMethod.Scanned },
			SerialNumber = containerAsset.SerialNumber,
			ProductCode = new ProductCode
			{
				Id = containerAsset.ProductCodeTId,
				Name = containerAsset.ProductCodeName
			},
			EnteredAt = DateTime.UtcNow
		};
	}

	/// <summary>
	/// Copies the alert's asset id, tag, serial number and text one to one.
	/// </summary>
	private AssetAlert MapAlertFrom( ContainerResultAssetAlert assetAlert )
	{
		return new AssetAlert
		{
			AssetId = assetAlert.AssetTId,
			Tag = assetAlert.Tag,
			SerialNumber = assetAlert.SerialNumber,
			AlertText = assetAlert.AlertText
		};
	}
}
