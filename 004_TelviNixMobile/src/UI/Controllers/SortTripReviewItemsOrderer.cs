/*
 * Turns trip details into the flat list of entered items for the review screen. Each non-empty
 * container tag becomes one container entry holding the assets, not-scanned assets and hard goods
 * with that tag. The items without a tag then follow in that order: loose assets, then not-scanned
 * assets, then hard goods. Grouped items are removed from the lists inside the given TripDetails,
 * so the caller's object is changed. Last, any top-level asset with a future delivery gets a red
 * warning message.
 */
using System.Drawing;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers;

public class SortTripReviewItemsOrderer
{
	/// <summary>
	/// Read once when the object is built and passed to every From call, so later config changes do
	/// not reach this instance.
	/// </summary>
	private readonly DeviceConfig deviceConfig;

	public SortTripReviewItemsOrderer() =>
		deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

	public List<IEnteredItem> MapEnteredItemsFrom(TripDetails tripDetails, bool preselectAssetWithFutureDelivery)
	{
		var result = new List<IEnteredItem>();
		var tripDetailsAssets = tripDetails?.Assets;
		var tripDetailsNotScannedAssets = tripDetails?.NotScannedAssets;
		var tripDetailsHardGoods = tripDetails?.HardGoods;

		// Tags are collected before any removal, so every tagged item in the three lists is
		// grouped.
		var containerTags = GetContainerTags(tripDetailsAssets, tripDetailsNotScannedAssets, tripDetailsHardGoods);
		foreach (var containerTag in containerTags)
		{
			var enteredContainerEntry = new EnteredContainerEntry
			{
				Container = new Container(),
				Tag = new Tag { Value = containerTag },
			};

			//filter assets by container
			var assetsInContainer = tripDetailsAssets
				?.Where(ast => ast.ContainerTag == containerTag)
				.ToList();
			enteredContainerEntry.AssetsInContainer
				.AddRangeSafe(assetsInContainer?.Select(ast => EnteredTripAsset.From(ast, deviceConfig)) ??
				              Enumerable.Empty<EnteredTripAsset>());
			// This removal makes the loose-asset pass below skip assets that are already grouped.
			// The other two RemoveAll calls do the same for their lists.
			tripDetailsAssets?.RemoveAll(ast => assetsInContainer.Contains(ast));

			// filter notScannedAssets by container
			var notScannedsInContainer = tripDetailsNotScannedAssets
				?.Where(ns => ns.ContainerTag == containerTag)
				.ToList();
			enteredContainerEntry.NotScannedAssetsInContainer
				.AddRange(notScannedsInContainer?.Select(ns => EnteredTripNotScannedAsset.From(ns, deviceConfig)) ??
				          Enumerable.Empty<EnteredTripNotScannedAsset>());
			tripDetailsNotScannedAssets?.RemoveAll(ast => notScannedsInContainer.Contains(ast));

			// filter hardGoods by container
			var hardGoodsInContainer = tripDetailsHardGoods
				?.Where(hg => hg.ContainerTag == containerTag)
				.ToList();
			enteredContainerEntry.HardGoodsInContainer
				.AddRange(hardGoodsInContainer?.Select(hg => EnteredTripHardGood.From(hg, deviceConfig)) ??
				          Enumerable.Empty<EnteredTripHardGood>());
			tripDetailsHardGoods?.RemoveAll(ast => hardGoodsInContainer.Contains(ast));

			result.Add(enteredContainerEntry);
		}

		// Sorting on the bool puts assets with a future delivery first. Among equal values the
		// input order is kept.
		if (preselectAssetWithFutureDelivery)
			result.AddRange(tripDetailsAssets?.Select(ast => EnteredTripAsset.From(ast, deviceConfig)).OrderByDescending(a => a.HasFutureDelivery) ?? Enumerable.Empty<IEnteredItem>());
		else
			result.AddRange(tripDetailsAssets?.Select(ast => EnteredTripAsset.From(ast, deviceConfig)) ?? Enumerable.Empty<IEnteredItem>());

		result.AddRange(tripDetailsNotScannedAssets?.Select(ns => EnteredTripNotScannedAsset.From(ns, deviceConfig)) ??
		                Enumerable.Empty<IEnteredItem>());
		result.AddRange(tripDetailsHardGoods?.Select(hg => EnteredTripHardGood.From(hg, deviceConfig)) ??
		                Enumerable.Empty<IEnteredItem>());

		// Container entries are themselves in this list, so assets nested inside them are not
		// checked here. Items whose Messages is null are skipped.
		foreach (var item in result)
			if (item.Messages is not null && IsAlreadyDelivered(item, out var message))
				item.Messages.Add(new MessageViewModel(message, Color.Red));

		return result;
	}

	private IList<string> GetContainerTags(List<TripDetailsAsset> tripDetailsAssets,
		List<TripDetailsItemWithQuantity> notScannedAssets, List<TripDetailsHardGoodItemWithQuantity> hardGoods)
	{
		var assetTags = tripDetailsAssets?.Select(ast => ast.ContainerTag) ?? new List<string>();
		var notScannedTags = notScannedAssets?.Select(ns => ns.ContainerTag) ?? new List<string>();
		var assetContainerTags = assetTags.Union(notScannedTags);
		var hardGoodTags = hardGoods?.Select(hg => hg.ContainerTag) ?? new List<string>();
		// Union already drops duplicates. Null and empty tags are filtered out, so items without a
		// tag stay loose. For example, assets ["A", null], not-scanned ["A", "B"] and hard goods
		// [""] give ["A", "B"].
		return assetContainerTags.Union(hardGoodTags).Distinct().Where(tag => !string.IsNullOrEmpty(tag)).ToList();
	}

	private bool IsAlreadyDelivered(IEnteredItem enteredItem, out string message)
	{
		message = default;

		// Only a top-level EnteredTripAsset with HasFutureDelivery can produce a message. Every
		// other item returns false with a null message.
		if (enteredItem is EnteredTripAsset { HasFutureDelivery: true } asset)
		{
			// With an invoice, the message also shows the delivery date in local time and the
			// invoice. Otherwise it shows only the holder name.
			if (asset.FutureDeliveryData.Invoice.HasValue())
				message = LocalizableStrings.AssetAlreadyDeliveredWithInvoice.FormatUsing(
					asset.FutureDeliveryData.DeliveryDate.ToLocalTime().ToShortString(), asset.FutureDeliveryData.Invoice, asset.FutureDeliveryData.HolderName);
			else
				message = LocalizableStrings.AssetAlreadyDelivered.FormatUsing(asset.FutureDeliveryData.HolderName);
		}

		return message.HasValue();
	}
}
