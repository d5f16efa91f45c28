/*
 * Picks the asset lookup service that matches the lookup type in the entry options and builds it
 * around the given adapter. CreateAssetLookupService decides which service to build. For the
 * branches that search online, it also asks LookupStrategyFor for an online strategy and
 * PreLookupValidatorFor for a pre-lookup check, so those two helpers are consulted only on those
 * branches. An unlisted lookup type raises InvalidOperationException.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies;
using TelviNix.Mobile.UI.Controllers.Services.Validators;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class AssetLookupServiceFactory
{
	/// <summary>
	/// A new service is built on every call and nothing is cached. Container, local and
	/// simple-delivery services get only the adapter. The paperless offline service also gets the
	/// options. The remaining online-capable branches get the options, a strategy and a validator.
	/// </summary>
	public static IAssetLookupService CreateAssetLookupService(AssetsEntryOptions options, IAdapter adapter)
	{
		LookupTypes type = options.LookupType!;
		// Example: CustomerAuditOnline yields a local lookup with online fallback, using a
		// by-action strategy (online not required, no reservation info) and the
		// AuditPreLookupValidator.
		return type switch
		{
			LookupTypes.ContainerForContainerSort => new ContainerSortContainerLookupService(adapter),
			LookupTypes.ContainerForSimpleDeliverySort => new SimpleDeliverySortContainerLookupService(adapter),
			LookupTypes.ContainerForRecordMaterials => new ContainerForActionLookupService(adapter),
			LookupTypes.CustomerAuditOnline => new LocalDatabaseAssetLookupServiceWithOnlineFallback(
				adapter,
				options,
				LookupStrategyFor(type),
				PreLookupValidatorFor(type)),
			LookupTypes.Local => new LocalDatabaseAssetLookupService(adapter),
			LookupTypes.PaperlessDeliveryOffline => new PaperlessDeliveryOfflineAssetLookupService(adapter, options),
			LookupTypes.PaperlessDeliveryOnline => new PaperlessDeliveryOnlineAssetLookupService(
				adapter,
				options,
				LookupStrategyFor(type),
				PreLookupValidatorFor(type)),
			LookupTypes.SimpleDelivery => new SimpleDeliveryLookupService(adapter),
			LookupTypes.LookupByAction
			or LookupTypes.OnlineLookupRequired
			or LookupTypes.PickAssetForSortTrip
			or LookupTypes.ValidateAssetForSortTrip
			or LookupTypes.AddAssetToContainerSort
			or LookupTypes.ReserveAssets
			or LookupTypes.SetExpirationDate
			or LookupTypes.RackFill
			or LookupTypes.NormalFill
			or LookupTypes.BranchTransferSend
			or LookupTypes.UnmakePack
			or LookupTypes.AddToPack
			or LookupTypes.RemoveFromLot
			or LookupTypes.PhysicalInventoryAudit => new OnlineAssetLookupServiceWithLocalFallback(
				adapter,
				options,
				LookupStrategyFor(type),
				PreLookupValidatorFor(type)),
			_ => throw new InvalidOperationException($"'{type}' is not a valid lookup type."),
		};
	}

	/// <summary>
	/// Every type that CreateAssetLookupService passes here has its own case, so the throwing
	/// default is not reached through those calls. Any new type routed to an online branch needs a
	/// case added here.
	/// </summary>
	private static IOnlineAssetLookupStrategy LookupStrategyFor(LookupTypes lookupType)
	{
		// The two flags on the by-action strategy tell its uses apart: OnlineLookupRequired is
		// required/no reservation info, ReserveAssets is required/with reservation info, and
		// LookupByAction, CustomerAuditOnline and RemoveFromLot are neither. The two sort-trip
		// types differ only in validateOnly.
		return lookupType switch
		{
			LookupTypes.AddAssetToContainerSort => new ContainerSortOnlineAssetLookupStrategy(),
			LookupTypes.NormalFill => new NormalFillOnlineAssetLookupStrategy(),
			LookupTypes.OnlineLookupRequired => new OnlineAssetLookupByActionStrategy(
				onlineLookupRequired: true, includeAssetReservationInfo: false),
			LookupTypes.LookupByAction
			or LookupTypes.CustomerAuditOnline
			or LookupTypes.RemoveFromLot => new OnlineAssetLookupByActionStrategy(
				onlineLookupRequired: false, includeAssetReservationInfo: false),
			LookupTypes.PaperlessDeliveryOnline => new PaperlessDeliveryOnlineAssetLookupStrategy(),
			LookupTypes.PickAssetForSortTrip => new SortTripOnlineAssetLookupStrategy(validateOnly: false),
			LookupTypes.ValidateAssetForSortTrip => new SortTripOnlineAssetLookupStrategy(validateOnly: true),
			LookupTypes.RackFill => new RackFillOnlineAssetLookupStrategy(),
			LookupTypes.ReserveAssets => new OnlineAssetLookupByActionStrategy(
				onlineLookupRequired: true, includeAssetReservationInfo: true),
			LookupTypes.BranchTransferSend => new BranchTransferSendOnlineAssetLookupStrategy(),
			LookupTypes.UnmakePack => new UnmakePackOnlineAssetLookupStrategy(),
			LookupTypes.AddToPack => new AddToPackOnlineAssetLookupStrategy(),
			LookupTypes.PhysicalInventoryAudit => new PhysicalInventoryLookupStrategy(),
			LookupTypes.SetExpirationDate => new SetExpirationDateOnlineAssetLookupStrategy(
				onlineLookupRequired: true, includeAssetReservationInfo: false),
			_ => throw new InvalidOperationException($"'{lookupType}' does not use an IOnlineAssetLookupStrategy.")
		};
	}

	/// <summary>
	/// Unlike the strategy mapping, unlisted types fall back to NeverSkipLookupValidator instead of
	/// throwing, so every online branch receives a validator. The two audit types share one
	/// validator class.
	/// </summary>
	private static IPreLookupValidator PreLookupValidatorFor(LookupTypes lookupType)
	{
		return lookupType switch
		{
			LookupTypes.AddAssetToContainerSort => new ContainerSortLookupValidator(),
			LookupTypes.CustomerAuditOnline => new AuditPreLookupValidator(),
			LookupTypes.PhysicalInventoryAudit => new AuditPreLookupValidator(),
			_ => new NeverSkipLookupValidator(),
		};
	}
}
