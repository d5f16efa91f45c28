/*
 * Classifies an asset entry only when it has no product code. In that case it pauses the scanner,
 * alerts the user by sound and vibration, and starts a ClassifyAsset secondary workflow with the
 * current and last asset as context. If the workflow returns null, the result is a failed
 * ItemEntryResult whose message depends on whether the tag was scanned. An entry that already has
 * a product code is returned unchanged, with no prompt.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services.AssetClassificationStrategies;

public class CollectProductCodeAssetClassificationStrategy : IAssetClassificationStrategy
{
	#region Private Fields

	private readonly IAdapter adapter;
	private readonly AssetsEntryOptions assetEntryOptions;
	private readonly IVibrationProvider vibrationProvider;
	private readonly INavigationProvider navigationProvider;

	#endregion

	#region Constructor(s)

	public CollectProductCodeAssetClassificationStrategy(IAdapter adapter, AssetsEntryOptions assetEntryOptions)
	{
		this.adapter = adapter;
		this.assetEntryOptions = assetEntryOptions;
		this.navigationProvider = IoC.Resolve<INavigationProvider>();
		this.vibrationProvider = IoC.Resolve<IVibrationProvider>();
	}

	#endregion

	#region Public methods & eventhandlers

	public async Task<ItemEntryResult> ClassifyAsset(AssetEntry assetEntry, Tag tag, string serialNumber, IAction action,
		AssetEntry lastAsset,
		bool returnsOnly = false, IBarcodeScanner? barcodeScanner = null, bool notifyUser = true)
	{
		// Only a null product code leads to the interactive workflow; the other parameters do not
		// affect the result here.
		if (assetEntry.ProductCode == null)
			return await CollectProductCode(assetEntry, tag, lastAsset, barcodeScanner, notifyUser);

		return new ItemEntryResult(assetEntry);
	}

	#endregion

	#region Private methods

	private async Task<ItemEntryResult> CollectProductCode(AssetEntry assetEntry, Tag tag, AssetEntry lastAsset, IBarcodeScanner? barcodeScanner, bool notifyUser)
	{
		// The scanner is paused before the workflow screen opens and is not resumed in this
		// method.
		if (barcodeScanner != null)
			await barcodeScanner.Pause();

		if (notifyUser)
		{
			adapter.PlaySound(Sound.ClassificationNeeded);
			vibrationProvider.VibrateSelectionNeeded();
		}

		// ExcludeNonProductCodes narrows the configured search type before it reaches the
		// workflow.
		var options = new AssetClassificationOptions
		{
			CurrentAsset = assetEntry,
			LastAsset = lastAsset,
			ProductCodeSearchType = assetEntryOptions.ProductSearchType.ExcludeNonProductCodes()
		};

		var productCode = await navigationProvider.StartSecondaryWorkflow<AssetEntry>(adapter,
			SecondaryWorkflowType.ClassifyAsset, options);

		// A null result means no asset came back from the workflow, so the result is marked
		// unsuccessful.
		if (productCode == null)
			return new ItemEntryResult(GetFailureToClassifyMessage(tag), false);

		return new(productCode);
	}
	#endregion

	#region Private helper methods

	/// <summary>
	/// A null tag, or any entry method other than Scanned, gets the manual-entry message.
	/// </summary>
	private static string GetFailureToClassifyMessage(Tag? tag) => tag?.EntryMethod == EntryMethod.Scanned
		? LocalizableStrings.FailureToClassifyScanMessage
		: LocalizableStrings.FailureToClassifyManualEntryMessage;

	#endregion
}
