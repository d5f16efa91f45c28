/*
 * Runs a modal screen where the user types asset identifiers by hand, as either a tag number or a
 * serial number, and adds each one as a ship or return item. The adapter's callbacks are wired to
 * this controller. Each add is scrubbed for the current mode, checked by the entry validator and
 * then handed to a DeliveryItemService that holds the growing item list. After a successful add,
 * the screen counts refresh, crash-recovery data is saved and the mode goes back to tag entry.
 * Hardware scans are rejected here, and Cancel returns the collected items to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers
{
    public class DeliveryManualAssetEntryController : BaseModalController<IDeliveryManualAssetEntryAdapter, DeliveryManualAssetEntryController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly Core.AssetEntryValidator assetEntryValidator;
        private readonly DeliveryItemService deliveryItemService;

        /// <summary>
        /// Selects both the scrubbing rule and the field setup; it starts as Tag and changes only
        /// through ToggleEntryType or a successful add.
        /// </summary>
        private AssetEntryType entryType;

        /// <summary>
        /// This is recomputed on every read, so it always follows the current mode and the current
        /// text in the field.
        /// </summary>
        private string ScrubbedAssetIdentifier =>
            InTagMode()
                ? Adapter.ManuallyEnteredAssetIdentifier.ScrubAsTagNumber()
                : Adapter.ManuallyEnteredAssetIdentifier.ScrubAsSerialNumber();

        public DeliveryManualAssetEntryController(IDeliveryManualAssetEntryAdapter adapter, List<IEnteredItem> existingItems)
            : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            assetEntryValidator = IoC.Resolve<Core.AssetEntryValidator>();
            entryType = AssetEntryType.Tag;
            deliveryItemService = new DeliveryItemService(Adapter, existingItems, NotifyUser);
        }

        public static void Create(IDeliveryManualAssetEntryAdapter adapter, IEnumerable<IEnteredItem> existingItems)
        {
            // An existing List is reused as is; any other sequence is copied into a list, and null
            // stays null.
            var items = existingItems as List<IEnteredItem> ?? existingItems?.ToList();
            Activator.CreateInstance(typeof(DeliveryManualAssetEntryController), adapter, items);
        }

        protected override async Task InitializeAsync()
        {
            // Scan acceptance is set before base initialization, so it is in place before any scan
            // can arrive.
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

            await base.InitializeAsync();

            ConfigureAdapter();

            // UpdateEntryType runs before UpdateScreen so that the placeholder, the length limit
            // and the keyboard match the starting tag mode.
            UpdateEntryType();
            UpdateScreen();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            UpdateScreen();
        }

        private void SetViewTitle()
        {
            Adapter.ViewTitle = InTagMode()
                ? LocalizableStrings.ViewTitleManuallyAddAsssetsTag
                : LocalizableStrings.ViewTitleManuallyAddAsssetsSerial;
        }

        private void SetKeyboard()
        {
            // In tag mode the keyboard follows the device's barcode keypad default; any value
            // other than Numeric falls back to Alpha.
            var mode = deviceConfig.BarcodeKeypadDefault == KeypadDefaults.Numeric ? KeyboardMode.Numeric : KeyboardMode.Alpha;
            Adapter.SetKeyboardMode = mode;
        }

        private void SetKeyboard(KeyboardMode mode)
        {
            Adapter.SetKeyboardMode = mode;
        }

        private void ConfigureAdapter()
        {
            Adapter.ManuallyAddAsset = ManuallyAddAsset;
            Adapter.ToggleEntryType = ToggleEntryType;
            Adapter.Cancel = Cancel;
            Adapter.AssetIdentifierChanged = AssetIdentifierChanged;

            Adapter.FocusEntryField();
        }

        private void AssetIdentifierChanged()
        {
            // The buttons are enabled only when the scrubbed text is non-empty, so input that
            // scrubs down to nothing keeps them disabled.
            Adapter.EnableButtons = ScrubbedAssetIdentifier.HasValue();
        }

        private void Cancel()
        {
            // Cancel still hands back every item collected so far, not an empty result.
            Adapter.SuccessAndDismiss(deliveryItemService.Items);
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            // Hardware scans are refused on this screen: the user gets a failure notice and an
            // error dialog, and any partial text is cleared.
            NotifyUser(false);
            await Adapter.CastAs<IAdapter>().ShowErrorMessageAsync(LocalizableStrings.ManualEntryHardwareScanningNotAllowedMessage, LocalizableStrings.ManualEntryHardwareScanningNotAllowedTitle);
            Adapter.ManuallyEnteredAssetIdentifier = string.Empty;
            Adapter.FocusEntryField();
        }

        private async Task ManuallyAddAsset(ShipReturnMode entryMode)
        {
            var assetIdentifier = ScrubbedAssetIdentifier;

            if (assetIdentifier.DoesNotHaveValue())
                return;

            var tag = InTagMode()
                ? new Tag
                {
                    Value = assetIdentifier,
                    EntryMethod = EntryMethod.Manual
                }
                : null;

            var serialNumber = InSerialNumberMode()
                ? assetIdentifier
                : string.Empty;

            // Only the tag goes to the validator, so in serial mode it receives an AssetEntry
            // whose Tag is null.
            var isValid = await assetEntryValidator.ValidateManualEntry(Adapter.CastAs<IAdapter>(), new AssetEntry { Tag = tag }, NotifyUser, s =>
            {
                Adapter.ShowToast(s);
            });
            if (!isValid) return;

            // The mode decides the flag: true for Ship and false for Return.
            var entryResult = await deliveryItemService.AddAsset(tag, serialNumber, entryMode == ShipReturnMode.Ship, null);

            if (!entryResult.HasError)
            {
                // The success notice is given only if the service has not already notified the
                // user.
                if (entryResult.HasNotNotified)
                    NotifyUserDeliverySuccess(entryMode);

                Adapter.ManuallyEnteredAssetIdentifier = string.Empty;

                UpdateScreen();

                // After each successful add, entry goes back to tag mode, even if the user was in
                // serial mode.
                entryType = AssetEntryType.Tag;
                Adapter.LastAddedAssetEntryMode = entryMode;
                UpdateEntryType();
                // Only AssetEntry items from the list are saved for crash recovery.
                SaveCrashRecovery(deliveryItemService.Items.OfType<AssetEntry>());
            }
            else if (entryResult.HasNotNotified)
            {
                NotifyUser(false);
                Adapter.ShowToast(entryResult.ErrorMessage);
            }
        }

        private void ToggleEntryType()
        {
            // Toggling flips between the two modes, and UpdateEntryType then re-applies the field
            // settings for the new mode.
            entryType = InTagMode() ? AssetEntryType.SerialNumber : AssetEntryType.Tag;

            UpdateEntryType();
        }

        private void UpdateEntryType()
        {
            Adapter.ManuallyEnteredAssetIdentifierPlaceholder = InTagMode()
                ? LocalizableStrings.PlaceholderTagNumber
                : LocalizableStrings.PlaceholderSerialNumber;

            SetViewTitle();

            if (InTagMode())
            {
                Adapter.IsInTagMode = true;
                SetMaxLength(MaxLengths.Tag);
                SetKeyboard();
            }
            else
            {
                Adapter.IsInTagMode = false;
                SetMaxLength(MaxLengths.SerialNumber);
                // Serial numbers always use the Alpha keyboard, whatever the device default is.
                SetKeyboard(KeyboardMode.Alpha);
            }
        }

        private void SetMaxLength(int maxLength)
        {
            // Text that is already entered is cut to fit the new limit; for example, 12 characters
            // with a limit of 10 keeps the first 10.
            if (Adapter.ManuallyEnteredAssetIdentifier.Length > maxLength)
            {
                Adapter.ManuallyEnteredAssetIdentifier = Adapter.ManuallyEnteredAssetIdentifier.Substring(0, maxLength);
            }
            Adapter.EntryMaxLength = maxLength;
        }

        private bool InTagMode()
        {
            return entryType == AssetEntryType.Tag;
        }

        private bool InSerialNumberMode()
        {
            return !InTagMode();
        }

        private void UpdateScreen()
        {
            SetViewTitle();

            var shipCount = deliveryItemService.ShipCount;
            var returnCount = deliveryItemService.ReturnCount;
            // The details panel is shown only when the combined ship and return count is above
            // zero; when it is hidden, the shown values are left as they were.
            var assetDetailsVisible = shipCount + returnCount > 0m;
            Adapter.CanShowAssetDetails = assetDetailsVisible;

            if (assetDetailsVisible)
            {
                Adapter.ShipCount = shipCount.Normalize();
                Adapter.ReturnCount = returnCount.ToCultureString();
                Adapter.LastAddedAssetInfo = deliveryItemService.LastAddedAssetInfo;
            }

            // Runs last so that button enablement matches the field after it is cleared or
            // refreshed.
            AssetIdentifierChanged();
        }
    }
}
