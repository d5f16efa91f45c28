/*
 * Turns an asset query result into an ApiResponse holding one AssetSearchResult per row.
 * MapAssetQueryResult walks the rows and hands each one to MapOneAssetQueryResult. That method
 * copies fields, substitutes defaults for missing values, and recurses into packed assets and
 * container child assets with the same expiration-date flag. The location text comes from
 * GetLocationNameFor, whose choice depends on the current user's follow-on tracker preference.
 * That preference is read through the preferences manager resolved in the constructor.
 */
using System.Linq;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using AssetNote = TelviNix.Mobile.Models.AssetNote;
using ApiAssetNote = TelviNix.RestApi.Interface.Models.AssetNote;

namespace TelviNix.Mobile.UI.Controllers.Services;

/// <summary>
/// Not in a DI container tho, because this doesn't need to be swappable like an adapter or other DAO.
/// This only maps a result object, exactly the same for both online and local DB lookups.
/// </summary>
public class AssetQueryResultMapper
{
	/// <summary>
	/// Resolved once per instance and read only by GetLocationNameFor.
	/// </summary>
	private readonly IPreferencesManager preferencesManager;

	public AssetQueryResultMapper()
	{
		// Construction depends on IoC being able to resolve IPreferencesManager at that moment.
		preferencesManager = IoC.Resolve<IPreferencesManager>();
	}

	public ApiResponse<List<AssetSearchResult>> MapAssetQueryResult(AssetQueryResult result, bool fetchExpirationDate = false)
	{
		// TotalRows only sets the list's initial capacity; the actual count follows Rows. Only
		// Data is filled, and the response's other members keep their defaults.
		var queryResult = new ApiResponse<List<AssetSearchResult>>
		{
			Data = new List<AssetSearchResult>(result.TotalRows)
		};
		foreach (AssetResult asset in result.Rows)
		{
			queryResult.Data.Add(MapOneAssetQueryResult(asset, fetchExpirationDate: fetchExpirationDate));
		}

		return queryResult;
	}

	private AssetSearchResult MapOneAssetQueryResult(AssetResult asset, bool fetchExpirationDate)
	{
		// A missing id becomes -1, and that value is also stamped on every mapped note. The later
		// TId == 0 check reads the raw value instead.
		int assetTId = asset.TId ?? -1;

		// Missing status maps to enum value 0, missing ids to 0, and missing flags to false.
		// Notes, alerts and packed assets become empty lists when absent. ExpirationDate is kept
		// only when fetchExpirationDate is true and the date is below MaxSmallDateTime; a date at
		// that limit, or a null date, yields null.
		var assetSearchResult = new AssetSearchResult
		{
			TId = assetTId,
			Tag = asset.Tag,
			SerialNumber = asset.SerialNumber,
			Status = (AssetStatus)(asset.Status ?? 0),
			UseStateId = asset.UseStateTId ?? 0,
			UseState = asset.UseState,
			Notes = (asset.Notes is not null && asset.Notes.Any())
				? asset.Notes.Select(an => MapAssetNoteFrom(asset, assetTId, an)).ToList()
				: new List<AssetNote>(),
			HasNeverBeenFilled = asset.HasNeverBeenFilled ?? false,
			IsContainer = asset.IsContainer ?? false,
			ContainerId = asset.ContainerTId,
			ProductCodeId = asset.ProductCode?.TId ?? 0,
			ProductCode = asset.ProductCode?.MId,
			ProductCodeDescription = asset.ProductCode?.Name, // AKA description
			AssetType = asset.AssetType?.MId,
			AssetCategory = asset.AssetCategory?.MId,
			AssetGroup = asset.AssetGroup?.MId,
			ExpirationDate = (asset.ExpirationDate < DateTimeExtensions.MaxSmallDateTime && fetchExpirationDate)
				? asset.ExpirationDate
				: null,
			OwnershipId = asset.Ownership?.TId,
			Ownership = asset.Ownership?.Name,
			OwnerHolderId = asset.OwnerHolderId,
			OwnerHolderStr = asset.OwnerHolderStr,
			OwnerHolderName = asset.OwnerHolderName,
			OrderItemOwnerFlagId = asset.OrderItemOwnerFlag?.TId,
			ReservedForOrderNumber = asset.ReservedForOrderNumber,
			LotNumber = asset.LotNumber,
			AssetAlerts = asset.Alerts?.Select(MapAssetAlertFrom).ToList() ?? [],
			PackedAssets = asset.PackedAssets?.Select(asset1 => MapOneAssetQueryResult(asset1, fetchExpirationDate)).ToList() ?? [],
			MissingPropertyFieldIds = asset.MissingPropertyFieldIds,
			ServerMessage = asset.Message,
			IsServerMessageDiscretionary = asset.IsMessageDiscretionary ?? false,
		};
		// Volume stays unset when the server sends none.
		if (asset.Volume is not null)
		{
			assetSearchResult.Volume = new AssetVolume
			{
				Value = asset.Volume.Value,
				UomCode = asset.Volume.UnitOfMeasure?.Code
			};
		}

		// LocationOrCustomer stays unset when both references are absent, whereas the two ids
		// below always get a value (0 when missing).
		if (asset.Location is not null || asset.Customer is not null)
		{
			assetSearchResult.LocationOrCustomer = GetLocationNameFor(asset);
		}
		assetSearchResult.LocationId = asset.Location?.TId ?? 0;
		assetSearchResult.HolderId = asset.Customer?.TId ?? 0;

		if (asset.CustomAssetProperties is not null)
		{
			assetSearchResult.CustomAssetInfoProperties = asset.CustomAssetProperties.ToCustomAssetInfoList();
		}

		// Each child list stays null when the server omits it, unlike packed assets, which default
		// to empty. Hard goods and not-scanned entries are marked IsInContainer because they come
		// from a container's child list.
		if (asset.ChildItems is not null)
		{
			assetSearchResult.ChildItems = new ContainerChildItems
			{
				Assets = asset.ChildItems.Assets?.Select(asset1 => MapOneAssetQueryResult(asset1, fetchExpirationDate)).ToList(),
				HardGoods = asset.ChildItems.HardGoods?.Select(hg =>
					new HardGoodEntry
					{
						Quantity = hg.Quantity,
						HardGoodProductCode = new HardGoodProductCode
						{
							Id = hg.ProductCodeTId,
							Name = hg.ProductCodeName
						},
						IsInContainer = true,
					}).ToList(),
				NotScannedAssets = asset.ChildItems.NotScannedAssets?.Select(ns =>
					new NotScannedAssetEntry
					{
						Quantity = ns.Quantity,
						ProductCode = new ProductCode
						{
							Id = ns.ProductCodeTId,
							Name = ns.ProductCodeName,
						},
						IsInContainer = true
					}).ToList()
			};
		}

		if (asset.ParentContainerAsset is not null)
		{
			// The parent's serial number is carried as CrossRef.
			assetSearchResult.ParentContainerAsset = new ParentContainerAsset
			{
				AssetId = asset.ParentContainerAsset.TId,
				Tag = asset.ParentContainerAsset.Tag,
				CrossRef = asset.ParentContainerAsset.SerialNumber,
			};
		}

		return assetSearchResult;
	}

	/// <summary>
	/// Only the note text comes from the note itself. The id, tag and cross-reference come from the
	/// owning asset.
	/// </summary>
	private static AssetNote MapAssetNoteFrom(AssetResult asset, int assetTId, ApiAssetNote assetNote)
	{
		return new AssetNote
		{
			AssetId = assetTId,
			TrackNum = asset.Tag,
			CrossRef = asset.SerialNumber,
			Note = assetNote.Text
		};
	}

	private static AssetAlert MapAssetAlertFrom(AssetResultAlert alert)
	{
		return new AssetAlert
		{
			AssetId = alert.AssetTId,
			Tag = alert.Tag,
			SerialNumber = alert.SerialNumber,
			AlertText = alert.AlertText,
		};
	}

	/// <summary>
	/// Follow-on tracker users see only the customer: with no customer, they get the not-available
	/// text even if a location exists. Other users see the location first; a forbidden location
	/// shows the restricted-data text regardless of its names.
	/// </summary>
	private string GetLocationNameFor(AssetResult asset)
	{
		if (preferencesManager.CurrentUserIsFollowOnTracker)
		{
			if (asset.Customer is not null)
			{
				return GetCustomerDisplay(asset.Customer);
			}
		}
		else
		{
			if (asset.Location is not null)
			{
				return asset.Location.IsForbidden
					? LocalizableStrings.RestrictedData
					// There's a funny thing going on here... just think about what it's doing for a minute.
					: new[] { asset.Location.Name, asset.Location.MId, LocalizableStrings.LocationNotAvailable }.Coalesce();
			}

			if (asset.Customer is not null)
			{
				// An asset id of 0 shows the bare customer display. Any other id wraps it in the
				// LocationCustomer template; for example, id 42 with customer name "North Depot"
				// becomes that template filled with "North Depot".
				if (asset.TId == 0)
				{
					return GetCustomerDisplay(asset.Customer);
				}

				return LocalizableStrings.LocationCustomer.FormatUsing(GetCustomerDisplay(asset.Customer));
			}
		}

		// Reached when the reference the chosen branch needs is missing.
		return LocalizableStrings.LocationNotAvailable;
	}

	/// <summary>
	/// Falls back from Name to MId to the not-available text, each step taken when HasValue rejects
	/// the previous value.
	/// </summary>
	private static string GetCustomerDisplay(CustomerReference customer)
	{
		if (customer.Name.HasValue())
		{
			return customer.Name!;
		}

		return customer.MId.HasValue() ? customer.MId! : LocalizableStrings.LocationNotAvailable;
	}

	/// <summary>
	/// Applies the same Name, MId, not-available fallback to a location reference.
	/// </summary>
	private static string GetLocationDisplay(LocationReference location)
	{
		if (location.Name.HasValue())
		{
			return location.Name!;
		}

		return location.MId.HasValue() ? location.MId! : LocalizableStrings.LocationNotAvailable;
	}
}
