/*
 * Paperless-delivery lookup that asks the server first and falls back to local data. The fallback
 * service is built from the strategy and pre-lookup validator passed in, plus the
 * paperless-delivery direction evaluator taken from the container. Its result then goes through
 * the base-class checks for another customer's asset and for reserved assets, in that order.
 * Either refusal replaces the found asset with a null one.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies;
using TelviNix.Mobile.UI.Controllers.Services.Validators;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class PaperlessDeliveryOnlineAssetLookupService : PaperlessDeliveryAssetLookupServiceBase, IAssetLookupService
{
	private readonly OnlineAssetLookupServiceWithLocalFallback lookupService;

	public PaperlessDeliveryOnlineAssetLookupService( IAdapter adapter, AssetsEntryOptions assetEntryOptions, IOnlineAssetLookupStrategy onlineLookupStrategy, IPreLookupValidator preLookupValidator )
		: base( adapter, assetEntryOptions )
	{
		var assetDirectionEvaluator = IoC.Resolve<PaperlessDeliveryAssetDirectionEvaluator>();
		lookupService = new OnlineAssetLookupServiceWithLocalFallback( adapter, assetEntryOptions, onlineLookupStrategy, preLookupValidator, assetDirectionEvaluator );
	}

	public bool IsOnlineLookupDisabled => false;

	public async Task<ItemEntryResult> LookupAsset( int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true )
	{
		// All arguments pass through unchanged to the fallback lookup service.
		var assetEntryResult = await lookupService.LookupAsset( assetId, tag, serialNumber, action, lastAsset, returnsOnly, barcodeScanner, includeContainerChildren, isShip, notifyUser );

		var deliveryAction = action as DeliveryAction;

		// Declining the other-customer prompt stops here, so the reserved-asset prompt is never
		// shown.
		if( !await ValidateReturnFromAssetWithOtherCustomer( assetEntryResult, deliveryAction ) )
			return new ItemEntryResult { Asset = null };

		if( await ShouldNotAddReservedAsset( assetEntryResult.Asset, deliveryAction ) )
			return new ItemEntryResult { Asset = null };


		return assetEntryResult;
	}
}
