/*
 * Looks up a container for a container sort action by its scanned tag at the session's default
 * location. It returns either a ContainerEntry built from the server response or an error result.
 * The lookup runs inside the adapter's progress indicator. A supplied scanner is paused before the
 * sound, vibration and server call, and restarted in finally even when the call fails or throws.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class ContainerSortContainerLookupService : IAssetLookupService
{
	private readonly ContainersService containersService;
	private readonly IPreferencesManager preferencesManager;
	private readonly IVibrationProvider vibrationProvider;
	private readonly IAdapter adapter;

	public ContainerSortContainerLookupService(IAdapter adapter)
	{
		containersService = IoC.Resolve<ContainersService>();
		preferencesManager = IoC.Resolve<IPreferencesManager>();
		vibrationProvider = IoC.Resolve<IVibrationProvider>();
		this.adapter = adapter;
	}

	/// <summary>
	/// Online lookup is always reported as enabled for this service.
	/// </summary>
	public bool IsOnlineLookupDisabled => false;

	public async Task<ItemEntryResult> LookupAsset(int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true)
	{
		// Value throws when no default location is set. Because it is read before the progress
		// indicator starts, that failure happens before the scanner is paused.
		int locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;

		return await adapter
			.ShowProgressIndicatorFor(async () =>
			{
				try
				{
					if (barcodeScanner != null)
					{
						await barcodeScanner.Pause();
					}

					if (notifyUser)
					{
						adapter.PlaySound(Sound.LookupStarted);

						if (preferencesManager.VibrationEnabled)
						{
							vibrationProvider.ShortVibrate();
						}
					}

					// The lookup uses tag.Value, so tag must not be null.
					var result = await containersService.GetContainerForSort(action.ActionId, tag.Value, locationId);

					if (result.IsInvalid)
					{
						// The error result carries the server's error when present, or else the
						// general localized lookup message.
						return new ItemEntryResult(result.ServerErrorOr(LocalizableStrings.AssetLookupGeneralErrorMessage), false);
					}

					// The code expects ProductCode and Ownership in the response to be non-null.
					// The server's MId becomes the product code Name and its Name becomes the
					// Description. Null alerts become an empty list.
					return new ItemEntryResult
					{
						Asset = new ContainerEntry
						{
							Tag = new Tag { Value = result.Data.Tag, EntryMethod = EntryMethod.Scanned },
							AssetId = result.Data.AssetTId,
							Container = new Container
							{
								AssetId = result.Data.AssetTId,
								Id = result.Data.ContainerTId,
							},
							ProductCode = new ProductCode
							{
								Id = result.Data.ProductCode.TId,
								Name = result.Data.ProductCode.MId,
								Description = result.Data.ProductCode.Name
							},
							Ownership = new Ownership
							{
								Id = result.Data.Ownership.TId,
								Name = result.Data.Ownership.Name
							},
							HasChildrenOnServer = result.Data.HasChildren,
							IsContainerUseChanging = result.Data.IsContainerUseChanging,
							Alerts = result.Data.Alerts?.Select(MapAlertFrom).ToList() ?? [],
							EnteredAt = DateTime.UtcNow
						}
					};
				}
				finally
				{
					// This runs for invalid results and exceptions too, so the scanner is never
					// left paused.
					if (barcodeScanner != null)
					{
						await barcodeScanner.Start();
					}
				}
			});
	}

	private AssetAlert MapAlertFrom(ContainerResultAssetAlert assetAlert) =>
		new()
		{
			AssetId = assetAlert.AssetTId,
			Tag = assetAlert.Tag,
			SerialNumber = assetAlert.SerialNumber,
			AlertText = assetAlert.AlertText
		};
}
