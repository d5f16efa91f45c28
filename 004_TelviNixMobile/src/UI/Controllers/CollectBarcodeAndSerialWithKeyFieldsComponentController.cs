/*
 * Drives a form where the user identifies an asset by tag or by serial number, one at a time. Two
 * Input objects pass each edit back through option callbacks and then re-run Validate, which sets
 * the warning, enables one field, disables the other and reports whether the user may continue.
 * Values come from a modal scan screen or from a hardware scanner routed by the focused input, and
 * each accepted value clears the other input. Initialize must run before any scan, Refresh or
 * hardware-scan handler, because those write to the inputs it creates. ValidateNextAsync runs the
 * final check before moving on.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CollectBarcodeAndSerialWithKeyFieldsComponentController :
        BaseComponentController<ICollectBarcodeAndSerialComponentAdapter, IAdapter>
    {
        readonly CollectBarcodeAndSerialWithKeyFieldsOptions options;
        readonly INavigationProvider navigationProvider;
        readonly IPreferencesManager preferencesManager;
        readonly ValidAssetTagSpecification validAssetSpec;
        readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpec;
        readonly IValidTemporaryTagForActionSpecification validTemporaryTagForActionSpec;
        readonly IRejectPermanentBarcodeSpecification rejectPermanentBarcodeSpec;
        readonly INetworkStatusProvider networkStatusProvider;

        /// <summary>
        /// Both inputs are created in Initialize and stay null until then.
        /// </summary>
        Input<ScannedItem> tagInput;
        Input<string> serialNumberInput;

        public CollectBarcodeAndSerialWithKeyFieldsComponentController(ICollectBarcodeAndSerialComponentAdapter adapter,
            IAdapter parentAdapter, CollectBarcodeAndSerialWithKeyFieldsOptions options) : base(adapter, parentAdapter)
        {
            // Services come from the IoC container, while the options object supplies the current
            // values and the callbacks to the owner.
            navigationProvider = IoC.Resolve<INavigationProvider>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            validAssetSpec = IoC.Resolve<ValidAssetTagSpecification>();
            rangedTrackNumRuleSpec = IoC.Resolve<RangedTrackNumRuleSpecification>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
            validTemporaryTagForActionSpec = IoC.Resolve<IValidTemporaryTagForActionSpecification>();
            rejectPermanentBarcodeSpec = IoC.Resolve<IRejectPermanentBarcodeSpecification>();
            this.options = options;
        }

        public void Initialize()
        {
            Adapter.TagHidden = options.CollectSerialNumberOnly;

            // The callback reports the new tag and sets the entry type to Tag only when the tag is
            // non-empty, so clearing the tag leaves the entry type as it was. It then revalidates.
            tagInput = new Input<ScannedItem>(options.GetCurrentTag(), s =>
            {
                options.TagUpdated?.Invoke(s);

                if (s.TagValueOrDefault().HasValue())
                {
                    options.EntryTypeUpdated?.Invoke(AssetEntryType.Tag);
                }

                Validate();
            });

            // Scanning is never required while the tag field is hidden for serial-only collection.
            Adapter.MustScanTag = options.MustScanTag && !options.CollectSerialNumberOnly;
            // The tap-to-scan hint is shown only when a scan is required and the user has not
            // chosen a hardware scanner.
            if (!preferencesManager.PrefersHardwareScanner && options.MustScanTag)
            {
                Adapter.TagPlaceholder = LocalizableStrings.PlaceholderTapToScan;
            }
            Adapter.TagInput = tagInput;
            Adapter.AllowScans = !options.DisableScanning;
            Adapter.ScanTag = ScanTag;

            serialNumberInput = new Input<string>(
                options.GetCurrentSerialNumber(), s =>
                {
                    options.SerialNumberUpdated?.Invoke(s);

                    if (s.HasValue())
                    {
                        options.EntryTypeUpdated?.Invoke(AssetEntryType.SerialNumber);
                    }

                    Validate();
                });

            Adapter.SerialNumberInput = serialNumberInput;
            Adapter.ScanSerialNumber = ScanSerialNumber;

            // Runs once here so the warning, the enabled fields and CanContinue match the stored
            // values before any edit.
            Validate();
        }

        /// <summary>
        /// The checks run in order and the first match sets the warning. A tag that fails the
        /// asset-tag rule outranks the offline warning. An offline state keeps showAssetChoice
        /// true, but CanContinue still gets false because it also requires IsOnline.
        /// </summary>
        public void Validate()
        {
            var tag = options.GetCurrentTag();
            var serial = options.GetCurrentSerialNumber();
            var hasTag = tag != null && tag.TagValueOrDefault().HasValue();
            var showAssetChoice = hasTag;
            var hasSerial = serial.HasValue();

            if (hasTag && !validAssetSpec.IsSatisfiedBy(new AssetEntry
            {
                Tag = new Tag { Value = tag.TagValueOrDefault() }
            }))
            {
                Adapter.WarningMessage = validAssetSpec.ErrorMessage;
                showAssetChoice = false;
            }
            else if (networkStatusProvider.IsOffline)
            {
                Adapter.WarningMessage = LocalizableStrings.NetworkOffline;
            }
            else if (hasTag && options.RequireTempTagOnFirstScan &&
                     !rejectPermanentBarcodeSpec.IsSatisfiedBy(tag.TagValueOrDefault()))
            {
                Adapter.WarningMessage = rejectPermanentBarcodeSpec.ErrorMessage;
                showAssetChoice = false;
            }
            else if (hasTag && options.TemporaryTagTypesAllowed != null && IsInvalidTempTag(tag))
            {
                Adapter.WarningMessage = validTemporaryTagForActionSpec.ErrorMessage;
                showAssetChoice = false;
            }
            else
            {
                Adapter.WarningMessage = null;
            }

            // A serial disables the tag field and a tag disables the serial field, so only one
            // entry can be edited.
            Adapter.TagEnabled = !hasSerial && !options.CollectSerialNumberOnly;
            Adapter.SerialNumberEnabled = !hasTag;

            // For example, a serial "ABC" with no tag while online gives true. A tag that fails
            // the asset rule with no serial gives false.
            options.CanContinue?.Invoke((showAssetChoice || hasSerial) && networkStatusProvider.IsOnline);
        }
        /// <summary>
        /// The temporary tag spec returns a result object, and only its IsInvalid flag is used
        /// here.
        /// </summary>
        bool IsInvalidTempTag(ScannedItem tag) =>
            validTemporaryTagForActionSpec.IsSatisfiedBy(new TemporaryTagEntry()
            {
                TagValue = tag.TagValueOrDefault(),
                AllowedTypes = options.TemporaryTagTypesAllowed
            }).IsInvalid;

        async Task ScanTag()
        {
            // The title says "next tag" once the options already hold collected assets.
            var scanOptions = new ScanItemsOptions
            {
                Title = options.CurrentAssets.Any() ? LocalizableStrings.ViewTitleScanNextTag : LocalizableStrings.ViewTitleScanTag,
                ItemType = ScanItemType.Tag
            };

            var results = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter,
                Infrastructure.Interfaces.MobileViews.ScanItems, scanOptions);

            // Only the first scanned result is used.
            if (results.HasItems())
            {
                var scannedTagValue = results[0].TagValueOrDefault();
                if (scannedTagValue.HasValue())
                {
                    // The value is scrubbed before the duplicate check, so it is compared in the
                    // same form as the stored tags. A duplicate shows a toast and leaves both
                    // inputs unchanged.
                    scannedTagValue = scannedTagValue.ScrubAsTagNumber();
                    if (options.CurrentAssets.Any(a => a.TagValueOrDefault() == scannedTagValue))
                    {
                        ParentAdapter.ShowToast(LocalizableStrings.AssetAlreadyAdded.FormatUsing(scannedTagValue));
                        return;
                    }

                    // The scrubbed value is written back into the scanned item. Setting tagInput
                    // fires its callback, and then the serial is cleared.
                    results[0].Tag.Value = scannedTagValue;
                    tagInput.Value = results[0];
                    serialNumberInput.Value = null;
                }
            }
        }

        async Task ScanSerialNumber()
        {
            var scanOptions = new ScanItemsOptions
            {
                Title = LocalizableStrings.ViewTitleScanSerialNumber,
                ItemType = ScanItemType.SerialNumber
            };

            var results = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter,
                Infrastructure.Interfaces.MobileViews.ScanItems, scanOptions);

            // The serial is read through TagValueOrDefault, scrubbed as a serial number and stored
            // as a plain string.
            if (results.HasItems() && results[0].TagValueOrDefault().HasValue())
            {
                serialNumberInput.Value = results[0].TagValueOrDefault().ScrubAsSerialNumber();
                tagInput.Value = null;
            }
        }

        /// <summary>
        /// Keeps the field that matches the current entry type and clears the other one, so each
        /// clear also runs that input's callback and Validate.
        /// </summary>
        public void Refresh()
        {
            if (options.GetCurrentEntryType() == AssetEntryType.SerialNumber)
            {
                tagInput.Value = null;
            }
            else
            {
                serialNumberInput.Value = null;
            }
        }

        public async Task HardwareScanReceived(string value, TagType tagType)
        {
            // The focused input decides how a hardware scan is read. With any other focus the scan
            // is rejected and the user gets negative feedback.
            switch (Adapter.FocusedInput)
            {
                case EnterAssetsInputs.Tag:
                    ParseTagHardwareScan(value);
                    break;
                case EnterAssetsInputs.SerialNumber:
                    ParseSerialHardwareScan(value);
                    break;
                default:
                    NotifyUser(false);
                    break;
            }

            // All the work above is synchronous, and this only completes the task.
            await Task.FromResult(true);
        }

        private void ParseTagHardwareScan(string value)
        {
            // The rule for tags is taken from the factory on each scan.
            var specification =
                IoC.Resolve<ScannedItemSpecificationFactory>().
                    SpecificationFor(ScanItemType.Tag);

            var scannedItem = ScannedItem.FromHardwareScan(value);

            if (specification.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
            {
                tagInput.Value = scannedItem;
                serialNumberInput.Value = null;
                NotifyUser(true);
            }
            else
            {
                // When the spec gives no message, the generic invalid-tag text is shown.
                ParentAdapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ??
                                        LocalizableStrings.InvalidAssetTagErrorMessage);

                NotifyUser(false);
            }
        }

        void ParseSerialHardwareScan(string value)
        {
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.SerialNumber);
            var scannedItem = ScannedItem.FromHardwareScan(value);

            if (specification.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
            {
                serialNumberInput.Value = scannedItem.TagValueOrDefault();
                tagInput.Value = null;
                NotifyUser(true);
            }
            else
            {
                // When the spec gives no message, the generic invalid-serial text is shown.
                ParentAdapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ??
                                        LocalizableStrings.InvalidSerialNumberErrorMessage);

                NotifyUser(false);
            }
        }

        /// <summary>
        /// Possible matches are loaded only when a tag is present or key fields are not needed. A
        /// failed load returns false. A serial-only entry that still needs key fields skips loading
        /// and returns true.
        /// </summary>
        public async Task<bool> ValidateNextAsync()
        {
            var hasTag = options.GetCurrentTag().TagValueOrDefault().HasValue();

            if (hasTag || options.IsKeyFieldEntryUnnecessary())
            {
                var validated = await options.ValidateAndLoadPossibleAssetMatches();
                if (!validated)
                {
                    return false;
                }

                // The ranged track-number rule runs only for a tag that will skip both key-field
                // entry and asset choice. A failure sets the warning and blocks moving on.
                if (hasTag && options.IsKeyFieldEntryUnnecessary() &&
                         options.IsAssetChoiceUnnecessary())
                {
                    if (!rangedTrackNumRuleSpec.IsSatisfiedBy(new AssetEntry
                    {
                        Tag = new Tag { Value = options.GetCurrentTag().TagValueOrDefault() }
                    }))
                    {
                        Adapter.WarningMessage = rangedTrackNumRuleSpec.ErrorMessage;
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
