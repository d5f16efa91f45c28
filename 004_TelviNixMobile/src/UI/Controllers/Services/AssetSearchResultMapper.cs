/*
 * Turns a server asset search result into an editable entry wrapped in an ItemEntryResult,
 * choosing a container, pack or plain asset entry from the result's flags. Product code, ownership
 * and owner holder ids are resolved to full objects through the three injected repositories,
 * giving null when the id reports no value. Pack and container results also have their nested
 * assets built as child entries that share the caller's ship flag. Containers additionally receive
 * their not-scanned assets and hard goods, and a Container record that links the child ids to the
 * container id.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class AssetSearchResultMapper
{
	private readonly OwnershipRepository ownershipRepository;
	private readonly HolderRepository holderRepository;
	private readonly ProductCodeRepository productCodeRepository;

	public AssetSearchResultMapper(OwnershipRepository ownershipRepository, ProductCodeRepository productCodeRepository, HolderRepository holderRepository)
	{
		this.ownershipRepository = ownershipRepository;
		this.productCodeRepository = productCodeRepository;
		this.holderRepository = holderRepository;
	}

	public ItemEntryResult MapOne(AssetSearchResult asset, bool foundBySerial = false, bool isShip = false, bool isTransferFromRelatedHolder = false)
	{
		AssetEntry assetEntry;

		// IsContainer is tested first, so a result flagged as both container and pack becomes a
		// ContainerEntry and its packed assets are not mapped.
		if (asset.IsContainer)
		{
			assetEntry = new ContainerEntry();
		}
		else
		{
			assetEntry = asset.IsPack ? new PackEntry() : new AssetEntry();
		}

		assetEntry.AssetId = asset.TId;
		// A tag for which HasValue is false leaves Tag null instead of creating a Tag with no
		// value.
		assetEntry.Tag = asset.Tag.HasValue() ? new Tag { Value = asset.Tag, EntryMethod = EntryMethod.Scanned } : null;
		assetEntry.SerialNumber = asset.SerialNumber;
		assetEntry.ProductCode = GetProductCode(asset.ProductCodeId);
		assetEntry.Ownership = GetOwnership(asset.OwnershipId);
		assetEntry.OwnerHolder = GetOwnerHolder(asset.OwnerHolderId);
		assetEntry.OrderItemOwnerFlagId = asset.OrderItemOwnerFlagId;
		// EnteredAt records the moment of mapping in UTC, not any time supplied by the server.
		assetEntry.EnteredAt = DateTime.UtcNow;
		assetEntry.UseStateId = asset.UseStateId;
		assetEntry.FoundBySerialNumber = foundBySerial;
		assetEntry.IsShip = isShip;
		assetEntry.CustomAssetInfoProperties = asset.CustomAssetInfoProperties;
		assetEntry.ReservedForOrderNumber = asset.ReservedForOrderNumber;
		assetEntry.ReservedForTripNumbers = asset.ReservedForTripNumbers;
		assetEntry.LotNumber = asset.LotNumber;
		// A null Volume makes the lifted comparison false, so only a positive server volume sets
		// the flag; zero gives false. Only the flag is set here, while nested entries below also
		// copy the Volume itself.
		assetEntry.HasServerVolumeSet = asset.Volume?.Value > 0;
		assetEntry.Status = asset.Status;
		assetEntry.ServerMessage = asset.ServerMessage;
		assetEntry.IsServerMessageDiscretionary = asset.IsServerMessageDiscretionary;
		assetEntry.ExpDate = asset.ExpirationDate;
		assetEntry.IsTransferFromRelatedHolder = isTransferFromRelatedHolder;

		if (asset.Notes.HasItems())
		{
			// Only the first note is kept; any later notes in the result are dropped.
			assetEntry.Note = asset.Notes.First().Note;
		}

		// Alerts and missing field ids are assigned only when the lists have items, so null or
		// empty lists leave the entry's own defaults in place.
		if (asset.AssetAlerts.HasItems())
		{
			assetEntry.Alerts = asset.AssetAlerts;
		}

		if (asset.MissingPropertyFieldIds.HasItems())
		{
			assetEntry.MissingPropertyFieldIds = asset.MissingPropertyFieldIds;
		}

		if (assetEntry is PackEntry pack)
		{
			// A null PackedAssets leaves AssetsInPack as the PackEntry created it. Pack members
			// build their product code from the result's own fields, while ownership and holder
			// still go through the repositories.
			if (asset.PackedAssets != null)
			{
				// Each packed asset's HasServerVolumeSet is taken from the packed asset's own volume.
				pack.AssetsInPack = asset.PackedAssets.Select(p => new AssetEntry
				{
					AssetId = p.TId,
					ProductCode = new ProductCode { Id = p.ProductCodeId, Name = p.ProductCode, Description = p.ProductCodeDescription },
					Tag = new Tag { EntryMethod = EntryMethod.Scanned, Value = p.Tag },
					EnteredAt = DateTime.UtcNow,
					SerialNumber = p.SerialNumber,
					Volume = p.Volume.NullOr(v => new Measurement { Value = v.Value }, null),
					HasServerVolumeSet = p.Volume?.Value > 0,
					IsInContainer = false,
					IsShip = isShip,
					UseStateId = p.UseStateId,
					Ownership = GetOwnership(p.OwnershipId),
					OwnerHolder = GetOwnerHolder(p.OwnerHolderId),
					CustomAssetInfoProperties = p.CustomAssetInfoProperties,
					LotNumber = p.LotNumber,
					ReservedForOrderNumber = p.ReservedForOrderNumber,
					ServerMessage = p.ServerMessage,
					IsServerMessageDiscretionary = p.IsServerMessageDiscretionary,
				})
					.ToList();
			}
		}
		else if (assetEntry is ContainerEntry containerEntry)
		{
			// A null ContainerId falls back to 0 here and in every linked ContainerAsset and
			// not-scanned record. When ChildItems or either list is null, the matching list
			// property becomes null rather than empty.
			containerEntry.Container = new Container
			{
				AssetId = asset.TId,
				Id = asset.ContainerId ?? 0,
				ContainerAssets = asset.ChildItems?.Assets?.Select(a => new ContainerAsset { AssetId = a.TId, ContainerId = asset.ContainerId ?? 0 })
					.ToList(),
				ContainerNotScannedAssets = asset.ChildItems?.NotScannedAssets?.Select(ns => new ContainerNonHolderNSAsset { ContainerId = asset.ContainerId ?? 0, ProductCodeId = ns.ProductCode?.Id ?? 0, OriginalQuantity = ns.Quantity })
					.ToList()
			};

			if (asset.ChildItems != null)
			{
				// A null Assets list adds no children, like the null-conditional reads above.
				foreach (var childAsset in asset.ChildItems.Assets ?? [])
				{
					// Container children are marked IsInContainer and carry OrderItemOwnerFlagId,
					// unlike pack members, which are marked false and get no owner flag.
					var containerChild = new AssetEntry
					{
						AssetId = childAsset.TId,
						ProductCode = new ProductCode { Id = childAsset.ProductCodeId, Name = childAsset.ProductCode, Description = childAsset.ProductCodeDescription },
						Tag = new Tag { EntryMethod = EntryMethod.Scanned, Value = childAsset.Tag },
						EnteredAt = DateTime.UtcNow,
						SerialNumber = childAsset.SerialNumber,
						Volume = childAsset.Volume.NullOr(v => new Measurement { Value = v.Value }, null),
						HasServerVolumeSet = childAsset.Volume?.Value > 0,
						IsInContainer = true,
						IsShip = isShip,
						UseStateId = childAsset.UseStateId,
						Ownership = GetOwnership(childAsset.OwnershipId),
						OwnerHolder = GetOwnerHolder(childAsset.OwnerHolderId),
						OrderItemOwnerFlagId = childAsset.OrderItemOwnerFlagId,
						CustomAssetInfoProperties = childAsset.CustomAssetInfoProperties,
						LotNumber = childAsset.LotNumber,
						ReservedForOrderNumber = childAsset.ReservedForOrderNumber,
						ServerMessage = childAsset.ServerMessage,
						IsServerMessageDiscretionary = childAsset.IsServerMessageDiscretionary
					};

					// Add is called directly, so AssetsInContainer must already exist on a new
					// ContainerEntry.
					containerEntry.AssetsInContainer.Add(containerChild);
				}

				// Each not-scanned record gets the caller's ship flag before it is added, so it
				// agrees with the child asset entries.
				asset.ChildItems.NotScannedAssets?.Each(ns =>
				{
					ns.IsShip = isShip;
					containerEntry.NotScannedAssetsInContainer.Add(ns);
				});

				asset.ChildItems.HardGoods?.Each(hg =>
				{
					containerEntry.HardGoodsInContainer.Add(hg);
				});
			}
		}

		// The result's ServerFlag is passed along with the entry unchanged.
		return new ItemEntryResult(assetEntry, asset.ServerFlag);
	}

	/// <summary>
	/// These lookups skip the repository entirely when the id has no value, returning null.
	/// </summary>
	private ProductCode GetProductCode(int? productCodeId) => productCodeId.DoesNotHaveValue() ? null : productCodeRepository.Get(productCodeId.Value);

	private Ownership GetOwnership(int? ownershipId) => ownershipId.DoesNotHaveValue() ? null : ownershipRepository.Get(ownershipId.Value);

	private Holder GetOwnerHolder(int? ownerHolderId) => ownerHolderId.DoesNotHaveValue() ? null : holderRepository.Get(ownerHolderId.Value);
}
