/*
 * Runs a modal screen where the user types a tag number or serial number instead of scanning it.
 * Each entry is turned into an asset, and the results are collected in a list that is handed back
 * when the screen is dismissed. The Add and Done callbacks, wired in ConfigureAdapter, route each
 * entry down one of three paths: lot-or-barcode handling during deliveries, compound code parsing
 * during maintenance, or the ordinary lookup in ManuallyAddAssetInternal. The ordinary path runs
 * lookup checks, validation, asset resolution, unknown-asset handling, alerts, an optional
 * processor and storage. It then either dismisses the screen or refreshes it. Hardware scans are
 * rejected while the screen is open.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Mobile.UI.Constants;
using UnknownAssetStrategy = TelviNix.Mobile.UI.Controllers.UnknownAssetStrategy;

namespace TelviNix.Mobile.UI.Controllers
{
	public class ManualAssetEntryController : BaseModalController<IManualAssetEntryAdapter, ManualAssetEntryController>
	{
		private readonly DeviceConfig deviceConfig;
		private readonly AssetsEntryOptions options;
		private readonly Core.AssetEntryValidator assetEntryValidator;
		private readonly Core.Services.IGeolocationApplicator geolocationApplicator;
		private readonly AssetEntryService assetEntryService;
		private readonly Core.ICompoundScanValidator compoundScanValidator;
        private readonly AssetAlertDisplayService assetAlertDisplayService;
        /// <summary>
        /// Items entered before this screen opened; the constructor replaces null with an empty
        /// list, so this is never null afterwards.
        /// </summary>
        private readonly List<IEnteredItem>? previouslyEnteredItems;
		/// <summary>
		/// Results added on this screen; passed back through SuccessAndDismiss and shared with the
		/// tag lookup validator and the entry processor.
		/// </summary>
		private readonly List<ItemEntryResult> enteredItems;
		private readonly List<AssetEntry> previouslyEnteredAssets;
		/// <summary>
		/// Quantity of not-scanned items plus the quantity of hard goods among the previous items,
		/// fixed at construction and passed to the action's dismissal check.
		/// </summary>
		private readonly decimal           nonSerializedCount;
		/// <summary>
		/// Entered count at which the last quantity warning was shown; starts at 0.
		/// </summary>
		private          int               lastWarnQuantity;

		/// <summary>
		/// Starts as Tag, flips when the user toggles, and is reset to Tag after each processed
		/// asset.
		/// </summary>
		private AssetEntryType entryType;
		
		/// <summary>
		/// Recomputed on every read from the current text, using serial-number scrubbing in serial
		/// mode and tag scrubbing in tag mode.
		/// </summary>
		private string ScrubbedAssetIdentifier =>
			!InTagMode()
				?	Adapter.ManuallyEnteredAssetIdentifier.ScrubAsSerialNumber()
				:	Adapter.ManuallyEnteredAssetIdentifier.ScrubAsTagNumber();

        /// <summary>
        /// With a null previousItems list, the previous assets are empty and nonSerializedCount is
        /// 0.
        /// </summary>
        public ManualAssetEntryController(IManualAssetEntryAdapter adapter,
		                                  List<IEnteredItem>?      previousItems,
		                                  AssetsEntryOptions       options) : base(adapter)
        {
	        deviceConfig                     = IoC.Resolve<IDeviceConfigManager>().Current;
	        assetEntryValidator              = IoC.Resolve<Core.AssetEntryValidator>();
	        geolocationApplicator            = IoC.Resolve<Core.Services.IGeolocationApplicator>();
	        assetEntryService                = new AssetEntryService(Adapter, options);
	        assetAlertDisplayService         = IoC.Resolve<AssetAlertDisplayService>();
	        compoundScanValidator            = IoC.Resolve<Core.ICompoundScanValidator>();
	        entryType                        = AssetEntryType.Tag;;
	        this.options                     = options;
	        previouslyEnteredItems           = previousItems ?? new List<IEnteredItem>();
	        previouslyEnteredAssets          = previouslyEnteredItems.Tagged().ToList();
			nonSerializedCount               = previouslyEnteredItems.NotScanned().Quantity() + previouslyEnteredItems.HardGoods().Sum(hg => hg.Quantity);
	        enteredItems                     = new List<ItemEntryResult>();
        }

        /// <summary>
        /// Only constructs the controller; the instance is neither returned nor stored here.
        /// </summary>
        public static void Create(IManualAssetEntryAdapter adapter, List<IEnteredItem>? enteredItems, AssetsEntryOptions options)
		{
			new ManualAssetEntryController(adapter, enteredItems, options);
		}

		/// <summary>
		/// Each read of this property builds a new Lazy, so every ShouldStopProcessing call gets a
		/// fresh validator over the current enteredItems and previouslyEnteredAssets lists.
		/// </summary>
		private Lazy<Core.Validators.TagLookupValidator> TagLookupValidator =>
			new (() => new Core.Validators.TagLookupValidator(Adapter, options.ValidationStrategy, enteredItems, previouslyEnteredAssets, NotifyUser));
		
		/// <summary>
		/// Scan acceptance is set before base initialization. Then callbacks are wired, the initial
		/// Tag mode sets the placeholder, max length and keyboard, and the screen is drawn.
		/// </summary>
		protected override async Task InitializeAsync()
		{
			Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
			Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

			await base.InitializeAsync();
			ConfigureAdapter();
			UpdateEntryType(entryType);
			UpdateScreen();
		}

		protected override async Task RefreshAsync()
		{
			await base.RefreshAsync();
			UpdateScreen();
		}
		
		private void SetViewTitle()					=> Adapter.ViewTitle = entryType == AssetEntryType.Tag
			                                                               ? LocalizableStrings.ViewTitleManuallyAddAsssetsTag
			                                                               : LocalizableStrings.ViewTitleManuallyAddAsssetsSerial;
		
		/// <summary>
		/// Keyboard for tag mode comes from the device's barcode keypad default; serial mode always
		/// uses the alpha keyboard.
		/// </summary>
		private void SetKeyboard()
		{
			KeyboardMode mode = deviceConfig.BarcodeKeypadDefault == KeypadDefaults.Numeric
				                    ? KeyboardMode.Numeric
				                    : KeyboardMode.Alpha;
			Adapter.SetKeyboardMode = mode;
		}

		private void SetKeyboard(KeyboardMode mode)
		{
			Adapter.SetKeyboardMode = mode;
		}

		/// <summary>
		/// The Add button is hidden only when MaxEntryQuantity is exactly 1; a null maximum counts
		/// as 0, so the button shows. Serial entry is offered only in BarcodeAndSerial key-in mode.
		/// </summary>
		private void ConfigureAdapter()
		{
			Adapter.ManuallyAddAsset = ManuallyAddAsset;
			Adapter.ToggleEntryType = ToggleEntryType;
			Adapter.Cancel = Cancel;
			Adapter.DoneAsync = Done;
			Adapter.AssetIdentifierChanged = AssetIdentifierChanged;
			Adapter.ShowAddButton = options.MaxEntryQuantity.GetValueOrDefault() != 1;
			Adapter.FocusEntryField();
			Adapter.CanEnterSerialNumber = options.EffectiveKeyInMode == KeyInMode.BarcodeAndSerial;
		}

		private void Cancel()
		{
			Adapter.CancelAndDismiss();
		}
		
		/// <summary>
		/// Add is enabled only when the scrubbed text is non-empty, so whitespace or characters
		/// removed by scrubbing leave it disabled.
		/// </summary>
		private void AssetIdentifierChanged()
		{
			Adapter.EnableAddButton = ScrubbedAssetIdentifier.HasValue();
		}

		/// <summary>
		/// Uses the same routing as ManuallyAddAsset, but on the ordinary path it dismisses only
		/// when ManuallyAddAssetInternal returns true. That includes an empty field, so Done with
		/// nothing typed closes the screen with what is already entered.
		/// </summary>
		private async Task Done()
		{
			if (AppData.CurrentAction is not SimpleDeliveryAction &&
			    deviceConfig.EnableLotNumberScanningDuringDelivery && AppData.CurrentAction is DeliveryAction)
			{
				await ManuallyEnterLotOrBarcode(Adapter.ManuallyEnteredAssetIdentifier);
			}
			else if (deviceConfig.EnableHardGoodCompoundScanningDuringMaintenance && !string.IsNullOrEmpty(deviceConfig.CompoundProductCodeLotPatternForMaintenance) && AppData.CurrentAction is MaintenanceWorkOrderAction)
			{
				await ManuallyEnterCompoundForMaintenance(Adapter.ManuallyEnteredAssetIdentifier);
			}
			else if (await ManuallyAddAssetInternal(ScrubbedAssetIdentifier))
			{
				Adapter.SuccessAndDismiss(enteredItems);
			}
		}

		/// <summary>
		/// Any barcode or RFID scan gets failure feedback and an error dialog, and the typed text
		/// is cleared.
		/// </summary>
		protected override async Task HardwareScanReceived(string value, TagType tagType)
		{
			NotifyUser(false);
			await Adapter.ShowErrorMessageAsync(LocalizableStrings.ManualEntryHardwareScanningNotAllowedMessage,
			                                    LocalizableStrings.ManualEntryHardwareScanningNotAllowedTitle);
			Adapter.ManuallyEnteredAssetIdentifier = string.Empty;
			Adapter.FocusEntryField();
		}

		private async Task ManuallyAddAsset()
		{
			if (AppData.CurrentAction is not SimpleDeliveryAction &&
			    deviceConfig.EnableLotNumberScanningDuringDelivery && AppData.CurrentAction is DeliveryAction)
			{
				await ManuallyEnterLotOrBarcode(Adapter.ManuallyEnteredAssetIdentifier);
			}
			else if (deviceConfig.EnableHardGoodCompoundScanningDuringMaintenance && !string.IsNullOrEmpty(deviceConfig.CompoundProductCodeLotPatternForMaintenance) && AppData.CurrentAction is MaintenanceWorkOrderAction)
			{
				await ManuallyEnterCompoundForMaintenance(Adapter.ManuallyEnteredAssetIdentifier);
			}
			else
			{
				await ManuallyAddAssetInternal(ScrubbedAssetIdentifier);
			}	
		}
		
		/// <summary>
		/// Returns true when the entry is empty or the asset was added. It returns false when
		/// lookup stopped it, validation or resolution failed, or an unknown asset was handed to
		/// the action or discarded.
		/// </summary>
		private async Task<bool> ManuallyAddAssetInternal(string scrubbedEntry)
		{
			if(scrubbedEntry.DoesNotHaveValue())
				return true;

			// Exactly one identifier is set: in tag mode a manual Tag with an empty serial, in
			// serial mode a null tag with the serial text.
			var tag          = InTagMode() ? new Tag { Value = scrubbedEntry, EntryMethod = EntryMethod.Manual } : null;
			var serialNumber = InSerialNumberMode() ? scrubbedEntry : string.Empty;

			// Runs before validation; the lookup validator may halt here or replace the entered
			// list with this scan.
			if(ShouldStopProcessing(tag))
				return false;

			var assetEntry = new AssetEntry { Tag = tag };
			// Validation receives its own AssetEntry; the local assetEntry with the same tag is
			// what the notify callback uses for direction feedback.
			if(!await assetEntryValidator.ValidateManualEntry(Adapter.CastAs<Adapters.IAdapter>(), new AssetEntry { Tag = tag }, s => NotifyUser(s, assetEntry), s => Adapter.ShowToast(s)))
				return false;
			
			// Context for resolution: the newest asset added here, otherwise the last previously
			// entered tagged asset.
			var pendingOrAddedAsset = enteredItems.LastOrDefault()?.Asset ?? previouslyEnteredAssets.LastOrDefault();

			var assetEntryResult = await assetEntryService.ResolveAsset(action: AppData.CurrentAction,
			                                                        tag: tag,
			                                                        serialNumber: serialNumber,
			                                                        lastAsset: pendingOrAddedAsset,
			                                                        returnsOnly: options.EntryMode == AssetEntryMode.ReturnOnly,
			                                                        previousAssetEntries: previouslyEnteredAssets.Concat(enteredItems.Select(e => e.Asset)),
			                                                        fetchContainerChildren: options.FetchContainerChildren,
			                                                        isShip: options.EntryMode == AssetEntryMode.ShipOnly);

			if(assetEntryResult.HasError)
			{
				NotifyUser(false);
				Adapter.ShowToast(assetEntryResult.ErrorMessage);
				return false;
			}

			if(assetEntryResult.Asset.IsUnknownAsset())
			{
				// ActionHandles stores the asset, dismisses the screen and returns false, so a
				// Done caller does not dismiss a second time. CallerDiscards cancels the entry.
				// Any other strategy falls through to AddAsset.
				var unknownAssetStrategy = await UnknownAsset.DetermineStrategy(Adapter, assetEntryResult.Asset);
				if(unknownAssetStrategy == UnknownAssetStrategy.ActionHandles)
				{
					assetEntryResult.HandledByAction = true;
					StoreAsset(assetEntryResult);
					Adapter.SuccessAndDismiss(enteredItems);
					return false;
				}
				else if(unknownAssetStrategy == UnknownAssetStrategy.CallerDiscards)
				{
					Adapter.ShowToast(LocalizableStrings.AssetAdditionCancelled);
					NotifyUser(false);
					return false;
				}
			}
			
			await AddAsset(assetEntryResult);
			return true;
		}
		
		/// <summary>
		/// Works on the raw text, not the scrubbed one. The helper is declared before it is built
		/// so the menu lambda can refer to it. Choosing lot number adds a not-scanned item from the
		/// text; choosing barcode, or a barcode the helper reports valid, goes through the ordinary
		/// tag/serial path.
		/// </summary>
		private async Task ManuallyEnterLotOrBarcode(string scan)
		{
			if (scan.DoesNotHaveValue())
			{
				Adapter.SuccessAndDismiss(enteredItems);
				return;
			}
			
			// Assigned immediately below; the menu callbacks only run later, after assignment.
			LotNumberScanEntryControllerHelper lotNumberScanEntryControllerHelper = null!;
			lotNumberScanEntryControllerHelper = new LotNumberScanEntryControllerHelper(Adapter,
				() => Adapter.ShowMenu(LocalizableStrings.SpecifyLotNumberOrBarcode, new List<MenuOption> 
				{
					new (LocalizableStrings.LabelLotNumber, async () =>  await lotNumberScanEntryControllerHelper.AddNotScannedFromLotNumber(scan, "")),
					new (LocalizableStrings.Barcode, async () =>  await ManuallyAddAssetInternal(ScrubbedAssetIdentifier))
				}),
				Adapter.ShowMenu,
				(x, y) => Adapter.SuccessAndDismiss(enteredItems),
				Adapter.ConfirmAsync,
				NotifyUser,
				async isValidBarcode =>
				{
					if (isValidBarcode)
					{
						await ManuallyAddAssetInternal(ScrubbedAssetIdentifier);
						return;
					}

					NotifyUser(false);
					Adapter.ShowToast(LocalizableStrings.ErrorScanning);
				});
			
			await lotNumberScanEntryControllerHelper.ProcessLotOrBarcodeScan(scan);
		}

		/// <summary>
		/// An empty field dismisses the screen. Valid compound text is stored as an entry with its
		/// parsed results and no asset, and the screen stays open for more. Otherwise the text is
		/// treated as an ordinary tag or serial entry.
		/// </summary>
		private async Task ManuallyEnterCompoundForMaintenance(string scan)
		{
			if (scan.DoesNotHaveValue())
			{
				Adapter.SuccessAndDismiss(enteredItems);
				return;
			}

			var (valid, compoundResult) = compoundScanValidator.ValidateCompoundScan(scan);
			
			if (valid)
			{
				var assetEntryResult = new ItemEntryResult
				{
					ScannedCompoundResult = compoundResult.ScannedItem.CompoundResult.ToList(),
					Asset = null
				};
				
				enteredItems.Add(assetEntryResult);
				Adapter.ManuallyEnteredAssetIdentifier = "";
				Adapter.FocusEntryField();
				NotifyUser(true);
				return;
			}
			
			await ManuallyAddAssetInternal(ScrubbedAssetIdentifier);
		}

		/// <summary>
		/// Rechecks lookup rules against the resolved asset's tag, which can differ from the typed
		/// one, for example null in serial mode. With no current action the screen is never
		/// auto-dismissed.
		/// </summary>
		private async Task AddAsset(ItemEntryResult itemEntryResult)
		{
			if (ShouldStopProcessing(itemEntryResult.Asset.Tag))
				return;

			await ProcessAddAsset(itemEntryResult);
			await WarnIfEnteredQuantityExceedsSuggestedMax();

			if ( AppData.CurrentAction?.ShouldDismissAssetScanOrKeyboardScreen(options, enteredItems, previouslyEnteredAssets, nonSerializedCount) ?? false)
				await Done();
			else
				UpdateScreen();
		}

		/// <summary>
		/// Warns at the threshold and then every min(25, WarnQuantity) more entries. With
		/// WarnQuantity 10 it warns at 10, 20, 30, and so on; with 100 it warns at 100, 125, 150.
		/// The count includes every entry on this screen, compound ones too, plus previous tagged
		/// assets.
		/// </summary>
		private async Task WarnIfEnteredQuantityExceedsSuggestedMax()
		{
			var enteredQuantity = enteredItems.Count + previouslyEnteredAssets.Count;
			if (options.WarnQuantity > 0
			    && enteredQuantity >= options.WarnQuantity
			    && enteredQuantity >= (lastWarnQuantity + Math.Min(25, options.WarnQuantity))
			   )
			{
				lastWarnQuantity = enteredQuantity;
				await Adapter.ShowErrorMessageAsync(LocalizableStrings.RecordSaveSuggestedAssetQuantityMessage.FormatUsing(enteredQuantity, options.WarnQuantity),
				                                    LocalizableStrings.RecordSaveSuggestedAssetQuantityTitle);
			}
		}

		private void ToggleEntryType()
		{
			entryType = entryType == AssetEntryType.Tag ? AssetEntryType.SerialNumber : AssetEntryType.Tag;
			UpdateEntryType(entryType);
		}

        /// <summary>
        /// Tag mode uses the tag length limit and the device keyboard default; serial mode uses the
        /// serial limit and the alpha keyboard.
        /// </summary>
        private void UpdateEntryType(AssetEntryType type)
		{
			Adapter.ManuallyEnteredAssetIdentifierPlaceholder = type == AssetEntryType.Tag
				? LocalizableStrings.PlaceholderTagNumber
				: LocalizableStrings.PlaceholderSerialNumber;
			
			SetViewTitle();

			if(type == AssetEntryType.Tag)
			{
				Adapter.IsInTagMode = true;
				SetMaxLength(MaxLengths.Tag); 
				SetKeyboard();
				return;
			}

			Adapter.IsInTagMode = false;
			SetMaxLength(MaxLengths.SerialNumber); 
			SetKeyboard(KeyboardMode.Alpha);
		}

		/// <summary>
		/// Shortening the limit also truncates existing text, so switching back to tag mode cuts a
		/// long serial down to the tag maximum.
		/// </summary>
		private void SetMaxLength(int maxLength)
		{
			if (Adapter.ManuallyEnteredAssetIdentifier.Length > maxLength)
				Adapter.ManuallyEnteredAssetIdentifier =
					Adapter.ManuallyEnteredAssetIdentifier.Substring(0, maxLength);
			Adapter.EntryMaxLength = maxLength;
		}

		private bool InTagMode()						=> entryType == AssetEntryType.Tag;
		private bool InSerialNumberMode()               => !InTagMode();
		/// <summary>
		/// StopLookup halts the caller. ReturnScannedAsset discards everything entered on this
		/// screen, keeps only this scan, and also halts so the caller adds nothing further. Any
		/// other action continues normally.
		/// </summary>
		private bool ShouldStopProcessing(Tag? tag)
		{
	        var lookupScan         = new AssetEntry { Tag = tag };
	        var validatedLookup    = TagLookupValidator.Value.GetNextAction(lookupScan);
	        if(validatedLookup == Core.Validators.TagLookupAction.StopLookup)
		        return true;
	        if(validatedLookup == Core.Validators.TagLookupAction.ReturnScannedAsset)
	        {
		        enteredItems.Clear();
		        enteredItems.Add(new ItemEntryResult{Asset = lookupScan});
		        return true;
	        }
	        return false;
		}

		/// <summary>
		/// Outside ShipAndReturn mode, success feedback is generic; in that mode it reflects the
		/// asset's direction, so a non-null asset is needed on success.
		/// </summary>
		private void NotifyUser(bool success, AssetEntry? asset)
		{
			if (!success)
			{
				NotifyUser(false);
				return;
			}

			if (options.EntryMode != AssetEntryMode.ShipAndReturn)
			{
				NotifyUser(true);
				return;
			}

			NotifyUserDeliverySuccess(asset.IsShip ? ShipReturnMode.Ship : ShipReturnMode.Return);
		}

        /// <summary>
        /// Alerts run unless skipped. A configured processor decides whether the entry is stored,
        /// and a false result only gives failure feedback. The field is cleared and the mode reset
        /// to Tag whether or not the entry was stored.
        /// </summary>
        private async Task ProcessAddAsset(ItemEntryResult itemEntryResult)
        {
	        if (!options.SkipAssetAlerts)
	        {
		        await assetAlertDisplayService.ProcessAlerts(Adapter, itemEntryResult);
	        }

            if (options.AssetEntryProcessor != null)
            {
                var parameters = new Core.Processors.AssetEntryProcessors.AssetEntryProcessorParameters
                                 {
	                                 Adapter          = Adapter.CastAs<Adapters.IAdapter>(),
	                                 ItemEntryResult  = itemEntryResult,
	                                 PendingAssets = enteredItems
                                 };
                var result = await options.AssetEntryProcessor.ProcessAsync(parameters);

                if (result)
                {
	                Adapter.PlaySound(Sound.ScanSuccess);
                    StoreAsset(itemEntryResult);
                }
                else
                {
	                NotifyUser(false);
                }
            }
            else
            {
	            Adapter.PlaySound(Sound.ScanSuccess);
                StoreAsset(itemEntryResult);
            }

            // Reset the scan box text field.
            Adapter.ManuallyEnteredAssetIdentifier = string.Empty;

            // Set entry type to tag and reset type UI.
            entryType = AssetEntryType.Tag;
            UpdateEntryType(entryType);

            //  Crash recovery.
            if (!options.SuppressCrashRecovery)
	            SaveCrashRecovery(enteredItems.Select(ea => ea.Asset));
        }

		/// <summary>
		/// When MaxEntryQuantity is 1, each new entry replaces the previous one, so the list holds
		/// at most the latest result.
		/// </summary>
		private void StoreAsset(ItemEntryResult itemEntryResult)
		{
			geolocationApplicator.Apply(itemEntryResult.Asset);
			if (options.MaxEntryQuantity == 1) 
				enteredItems.Clear();
			enteredItems.Add(itemEntryResult);
		}

        /// <summary>
        /// The count reads as "x of max" when the maximum is 2 or more, otherwise just the total.
        /// Last-asset details and, in ShipAndReturn mode, the direction color follow the newest
        /// entry that has an asset. The Add button state is re-evaluated last.
        /// </summary>
        private void UpdateScreen()
		{
			SetViewTitle();
			
			var item = EnteredItemInfo.GetDisplayInfoFor(options, enteredItems, previouslyEnteredItems);
			Adapter.CanShowAssetDetails = item.HasEnteredAssets;
			if ( item.HasEnteredAssets || item.HasEnteredNonAssetItems)
			{
				Adapter.AssetCount = options.MaxEntryQuantity >= 2
							? LocalizableStrings.X0OfX1.FormatUsing(item.TotalQuantity.Normalize(), options.MaxEntryQuantity)
							: item.TotalQuantity.Normalize();

				if (item.LastEnteredItem?.Asset != null)
				{
					var lastAssetInfo = assetEntryService.FormatLastAssetInfo(item.LastEnteredItem.Asset,
					                                                          options.ShowEmptyProductCodeIfApplicable);
					Adapter.LastAddedAssetInfo = lastAssetInfo;

					if (options.EntryMode       == AssetEntryMode.ShipAndReturn)
						Adapter.LastAssetColor = item.LastEnteredItem.Asset.IsShip ? DirectionColor.Ship : DirectionColor.Return;
				}
			}

			AssetIdentifierChanged();
		}
	}
}
