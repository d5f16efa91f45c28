/*
 * Paperless-delivery lookup that uses only the local database. The local lookup service is built
 * with the paperless-delivery direction evaluator and finds the asset first. Two checks from the
 * base class then run in order: one for an asset held by another customer, then one for reserved
 * assets. A refusal in either check returns a result with a null asset in place of the one found.
 */
using SQLite;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.UI.Actions;
using ServiceStack;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class PaperlessDeliveryOfflineAssetLookupService : PaperlessDeliveryAssetLookupServiceBase, IAssetLookupService
{
	private readonly LocalDatabaseAssetLookupService localLookupService;

	public PaperlessDeliveryOfflineAssetLookupService( IAdapter adapter, AssetsEntryOptions assetEntryOptions )
		: base( adapter, assetEntryOptions )
	{
		var assetDirectionEvaluator = IoC.Resolve<PaperlessDeliveryAssetDirectionEvaluator>();
		localLookupService = new LocalDatabaseAssetLookupService( adapter, assetDirectionEvaluator );
	}

	public bool IsOnlineLookupDisabled => true;

	public async Task<ItemEntryResult> LookupAsset( int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true )
	{
		// All arguments pass through unchanged to the local database lookup.
		var assetEntryResult = await localLookupService.LookupAsset( assetId, tag, serialNumber, action, lastAsset, returnsOnly, barcodeScanner, includeContainerChildren, isShip, notifyUser );

		// A non-delivery action becomes null here and is passed on to both checks.
		var deliveryAction = action as DeliveryAction;

		// The rejection result has no message and no asset, so nothing is added.
		if( !await ValidateReturnFromAssetWithOtherCustomer( assetEntryResult, deliveryAction ) )
			return new ItemEntryResult { Asset = null };

		if( await ShouldNotAddReservedAsset( assetEntryResult.Asset, deliveryAction ) )
			return new ItemEntryResult { Asset = null };


		return assetEntryResult;
	}
}
