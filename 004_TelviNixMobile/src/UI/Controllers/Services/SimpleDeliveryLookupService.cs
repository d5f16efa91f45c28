/*
 * Builds an asset entry with no database or server lookup. It keeps the tag and serial number as
 * given and fills product code, line number, owner flag id and ship flag from the order line
 * selected on the action. With no selected line it fails with a prompt to choose one. The asset id
 * and the other arguments are ignored.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class SimpleDeliveryLookupService : IAssetLookupService
{
	private readonly IAdapter adapter;
	private readonly AssetRepository assetRepository;

	public SimpleDeliveryLookupService( IAdapter adapter )
	{
		this.adapter = adapter;
		assetRepository = IoC.Resolve<AssetRepository>();
	}

	public async Task<ItemEntryResult> LookupAsset( int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true )
	{
		// EnteredAt is stamped in UTC at the moment of entry, and no asset id is set.
		var assetEntry = new AssetEntry { Tag = tag, SerialNumber = serialNumber, EnteredAt = DateTime.UtcNow };

		var actionDeliveryLine = action.GetActionData<OrderLineItem>( ActionDataType.SelectedOrderLineItem );
		if( actionDeliveryLine == null )
			return new ItemEntryResult( LocalizableStrings.MustSelectLine, success: false );

		assetEntry.ProductCode = actionDeliveryLine.ProductCode;
		assetEntry.LineNumber = actionDeliveryLine.LineNumber;
		assetEntry.OrderItemOwnerFlagId = actionDeliveryLine.OrderItemOwnerFlag?.Id;
		// The ship flag comes from the line's HasShips, not from the isShip argument.
		assetEntry.IsShip = actionDeliveryLine.HasShips;

		return new ItemEntryResult { Asset = assetEntry };
	}

	/// <summary>
	/// Has no setter and is never assigned, so it stays false.
	/// </summary>
	public bool IsOnlineLookupDisabled { get; }
}
