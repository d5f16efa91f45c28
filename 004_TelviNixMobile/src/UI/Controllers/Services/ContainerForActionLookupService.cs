/*
 * Looks up a container on the server for the given action by its tag value and turns the response
 * into a container entry inside an item entry result. The whole request runs inside the adapter's
 * progress indicator. If a barcode scanner is given, it is paused before the request and restarted
 * afterwards. An invalid server response becomes an unsuccessful result carrying the server's
 * error or a general lookup message. The asset id, serial number, last asset, returns-only and
 * ship arguments are not used.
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

public class ContainerForActionLookupService : IAssetLookupService
{
	private readonly ContainersService containersService;
	private readonly IPreferencesManager preferencesManager;
	private readonly IVibrationProvider vibrationProvider;
	private readonly IAdapter adapter;

	public ContainerForActionLookupService( IAdapter adapter )
	{
		containersService = IoC.Resolve<ContainersService>();
		preferencesManager = IoC.Resolve<IPreferencesManager>();
		vibrationProvider = IoC.Resolve<IVibrationProvider>();
		this.adapter = adapter;
	}

	public bool IsOnlineLookupDisabled => false;

	public async Task<ItemEntryResult> LookupAsset( int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true )
	{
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

				// Only the action id, the tag value and the children flag reach the server, so
				// both tag and action must be non-null.
				var getContainerForActionResult = await containersService.GetContainerForAction( action.ActionId, tag.Value, includeContainerChildren );
				if( getContainerForActionResult.IsInvalid )
					return new ItemEntryResult( getContainerForActionResult.ServerErrorOr( LocalizableStrings.AssetLookupGeneralErrorMessage ), success: false );

				// The product code's Name takes the server's MId and its Description takes the
				// server's Name. The tag is marked Scanned whatever way it was entered. A null
				// alert list becomes an empty list, so callers can enumerate alerts without a null
				// check.
				return new ItemEntryResult
				{
					Asset = new ContainerEntry
					{
						Tag = new Tag { Value = getContainerForActionResult.Data.Tag, EntryMethod = EntryMethod.Scanned },
						AssetId = getContainerForActionResult.Data.AssetTId,
						Container = new Container
						{
							AssetId = getContainerForActionResult.Data.AssetTId,
							Id = getContainerForActionResult.Data.ContainerTId
						},
						ProductCode = new ProductCode
						{
							Id = getContainerForActionResult.Data.ProductCode.TId,
							Name = getContainerForActionResult.Data.ProductCode.MId,
							Description = getContainerForActionResult.Data.ProductCode.Name
						},
						Ownership = new Ownership
						{
							Id = getContainerForActionResult.Data.Ownership.TId,
							Name = getContainerForActionResult.Data.Ownership.Name
						},
						HasChildrenOnServer = getContainerForActionResult.Data.HasChildren,
						Alerts = getContainerForActionResult.Data.Alerts?.Select( MapAlertFrom ).ToList() ?? new List<AssetAlert>(),
						EnteredAt = DateTime.UtcNow
					}
				};
			}
			finally
			{
				// Restarting in finally keeps the scanner running again even when the request
				// throws or the result is invalid.
				if( barcodeScanner != null )
					await barcodeScanner.Start();
			}
		} );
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
