/*
 * Drives the review step of an add-new action, where the user confirms or enters an asset's tag
 * and serial number and sees the action's product code, ownership and owning holder. Initialize
 * must run after construction: it stores the action and, for each identifier, either builds an
 * editable Input or pushes fixed display text to the adapter. Each Input edit writes back into the
 * action, runs the caller's validate callback and saves crash recovery. Scans come from the
 * scanner modal (ScanTag, ScanSerialNumber) or from HardwareScanReceived; both paths apply the
 * customer-owned temporary tag, temporary tag and ranged track number checks before a tag is
 * accepted, and hardware scans also pass a scanned-item specification first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Adapter is this component's own view; ParentAdapter is the hosting screen, used here to open
    /// the scan modal and show toasts.
    /// </summary>
    public class ReviewAssetIdentifiersComponentController : BaseComponentController<IReviewAssetIdentifiersComponentAdapter, IAdapter>
    {
        private readonly INavigationProvider navigationProvider;
        /// <summary>
        /// Read once from the manager's Current in the constructor; only OwnerHolderSetting is
        /// used, to decide whether the holder line is shown.
        /// </summary>
        private readonly DeviceConfig deviceConfig;
        private readonly IPreferencesManager preferencesManager;
        private readonly ITemporaryTagSpecification temporaryTagSpecification;
        private readonly IRequireCustomerOwnedTempTagSpecification requireCustomerOwnedTempTagSpec;
        private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpec;

        /// <summary>
        /// Null until Initialize runs, and the scan handlers and CanScanTag dereference it, so
        /// Initialize must be called first.
        /// </summary>
        private BaseAddNewAction action;

        /// <summary>
        /// Stays null when the configuration does not ask for serial input; hardware scan routing
        /// treats null as the field being unavailable.
        /// </summary>
        private Input<string> serialNumberInput;
        /// <summary>
        /// Stays null when the configuration does not ask for tag input; the same null check
        /// decides whether hardware scans can fall back to tag entry.
        /// </summary>
        private Input<ScannedItem> tagInput;

        /// <summary>
        /// Null when no tag input was created, as well as when the input holds no value.
        /// </summary>
        public ScannedItem CurrentTagInputValue => tagInput?.Value;

        public ReviewAssetIdentifiersComponentController(IReviewAssetIdentifiersComponentAdapter adapter, IAdapter parentAdapter)
            : base(adapter, parentAdapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();

            var deviceConfigManager = IoC.Resolve<IDeviceConfigManager>();
            deviceConfig = deviceConfigManager.Current;

            preferencesManager = IoC.Resolve<IPreferencesManager>();

            temporaryTagSpecification = IoC.Resolve<ITemporaryTagSpecification>();
            requireCustomerOwnedTempTagSpec = IoC.Resolve<IRequireCustomerOwnedTempTagSpecification>();

            rangedTrackNumRuleSpec = IoC.Resolve<RangedTrackNumRuleSpecification>();
        }

        /// <summary>
        /// Inputs are configured before the key fields and summary values; validate is handed to
        /// both inputs and fires on each of their edits.
        /// </summary>
        public void Initialize(BaseAddNewAction baseAddNewAction, Action validate, ReviewAssetDetailsConfiguration configuration)
        {
            action = baseAddNewAction;

            ConfigureTag(configuration, validate);
            ConfigureSerialNumber(configuration, validate);

            // Key field labels reach the adapter only when the action says key field entry is
            // needed; otherwise Adapter.KeyFields is left as it was.
            if(action.IsKeyFieldEntryNeeded)
            {
                var keyFields = action.GetKeyFieldLabelsAndDisplayValues();
                Adapter.KeyFields = keyFields;
            }

            var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);
            var holder = action.GetActionData<Holder>(ActionDataType.OwnerHolder);

            // Prefers the holder's Name, falls back to MId, and ends as an empty string when there
            // is no holder, so it is never null. Example: Name "" and MId "M1" gives "M1".
            var holderDisplayValue = !string.IsNullOrEmpty(holder?.Name) ? holder.Name : holder?.MId ?? string.Empty;

            // A missing product code shows the invalid-code placeholder instead of a blank.
            Adapter.ProductCode = action.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Name ?? LocalizableStrings.InvalidProductCodePlaceholder;
            Adapter.Ownership = ownership?.Name;
            Adapter.OwnedByHolder = holderDisplayValue;
            // All three must hold: the ownership is customer owned, the device setting is not
            // Disabled, and the holder display value is non-empty.
            Adapter.ShowOwnedByHolder = ownership?.OwnershipTypeId == OwnershipTypes.CustomerOwned &&
                                        deviceConfig.OwnerHolderSetting != OwnedByCustomerType.Disabled &&
                                        holderDisplayValue.HasValue();
        }

        private void ConfigureTag(ReviewAssetDetailsConfiguration configuration, Action validate)
        {
            if (configuration.IsTagInputRequired)
            {
                // When a new tag is required the input starts empty, so the action's current tag
                // cannot simply be kept.
                var initialValue = (configuration.RequireNewTag) ? null : action.CurrentTag;
                // The callback updates action.CurrentTag before calling validate, so validation
                // sees the new tag, and crash recovery is saved last.
                tagInput = new Input<ScannedItem>(initialValue,
                                            s =>
                                            {
                                                action.CurrentTag = s;

                                                validate?.Invoke();

                                                SaveCrashRecovery();
                                            });
                Adapter.TagInput = tagInput;
                Adapter.ScanTag = ScanTag;

                Adapter.MustScanTag = action.MustScanTag;
                // The tap-to-scan placeholder is only set for users who do not prefer a hardware
                // scanner.
                if(!preferencesManager.PrefersHardwareScanner)
                {
                    Adapter.TagPlaceholder = LocalizableStrings.PlaceholderTapToScan;
                }
            }
            else
            {
                // Without tag input the tag is shown read-only, with the no-tag text when the
                // configuration has no value.
                Adapter.AssetTag = configuration.TagDisplayValue.ValueOr(LocalizableStrings.NoTag);
            }
            // The required indicator follows the same flag that chose between input and display
            // text.
            Adapter.ShowTagRequiredIndicator = configuration.IsTagInputRequired;
        }

        private async Task ScanTag()
        {
            // The title switches to the scan-next-tag text once the action already holds at least
            // one asset.
            var options = new ScanItemsOptions()
            {
                Title = action.Assets.Any() ? LocalizableStrings.ViewTitleScanNextTag : LocalizableStrings.ViewTitleScanTag,
                ItemType = ScanItemType.Tag
            };

            var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter, MobileViews.ScanItems, options);
            // When the modal returns no items nothing changes; only the first item is used.
            if(result.HasItems())
            {
                var scannedTag = result[0].TagValueOrDefault();
                if(scannedTag.HasValue())
                {
                    // A final scan that needs a temporary tag is checked only against the
                    // customer-owned rule; other scans must not be a temporary tag and must pass
                    // the range rule.
                    if(action.RequiresTempTagOnFinalScan)
                    {
                        if(!requireCustomerOwnedTempTagSpec.IsSatisfiedBy(scannedTag))
                        {
                            ParentAdapter.ShowToast(requireCustomerOwnedTempTagSpec.ErrorMessage);
                        }
                        else
                        {
                            tagInput.Value = result[0];
                        }
                    }
                    else
                    {
                        var tempTagEntry = new TemporaryTagEntry()
                        {
                            TagValue = scannedTag
                        };
                        
                        // IsValid here means the value does match a temporary tag, so the scan is
                        // refused as a new barcode rather than accepted.
                        if(temporaryTagSpecification.IsSatisfiedBy(tempTagEntry).IsValid)
                        {
                            ParentAdapter.ShowToast(LocalizableStrings.CannotUseTemporaryTagAsNewBarcode);
                        }
                        else
                        {
                            // The range rule is evaluated on an entry that carries only the
                            // scanned Tag.
                            var assetEntry = new AssetEntry() {
                                Tag = result[0].Tag
                            };
                            if(!rangedTrackNumRuleSpec.IsSatisfiedBy(assetEntry))
                            {
                                ParentAdapter.ShowToast(rangedTrackNumRuleSpec.ErrorMessage);
                            }
                            else
                            {
                                tagInput.Value = result[0];
                            }
                        }
                    }
                }
            }
        }

        private void ConfigureSerialNumber(ReviewAssetDetailsConfiguration configuration, Action validate)
        {
            if(configuration.IsSerialNumberInputRequired)
            {
                // The input starts from the serial number the action proposes.
                var initialValue = action.GetProposedSerialNumber();

                serialNumberInput = new Input<string>(initialValue,
                                                      s =>
                                                      {
                                                          // The action receives the scrubbed form of whatever
                                                          // the user typed or scanned.
                                                          action.CurrentSerialNumber = s.ScrubAsSerialNumber();

                                                          validate?.Invoke();

                                                          SaveCrashRecovery();
                                                      });
                Adapter.SerialNumberInput = serialNumberInput;
                Adapter.ScanSerialNumber = ScanSerialNumber;
            }
            else
            {
                Adapter.SerialNumber = configuration.SerialNumberDisplayValue.ValueOr(LocalizableStrings.NoSerialNum);
            }
            Adapter.ShowSerialRequiredIndicator = configuration.IsSerialNumberInputRequired;
        }

        private async Task ScanSerialNumber()
        {
            var options = new ScanItemsOptions()
            {
                Title = LocalizableStrings.ViewTitleScanSerialNumber,
                ItemType = ScanItemType.SerialNumber
            };

            var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter, MobileViews.ScanItems, options);
            if(result.HasItems())
            {
                // The serial scan value is read through TagValueOrDefault; a blank value is
                // ignored without a message.
                if(result[0].TagValueOrDefault().HasValue())
                {
                    serialNumberInput.Value = result[0].TagValueOrDefault();
                }
            }
        }

        #region Hardware Scanning

        /// <summary>
        /// Routes a hardware scan to the focused field. With focus elsewhere, it goes to the tag
        /// when CanScanTag is true, otherwise to the serial number. With focus on Tag while
        /// CanScanTag is false, neither branch runs and the scan is dropped with no message.
        /// </summary>
        public async Task HardwareScanReceived(string value, TagType tagType)
        {
            EnterAssetsInputs focusedInput = Adapter.FocusedInput;
            if(focusedInput == EnterAssetsInputs.Other)
            {
                focusedInput = (CanScanTag) ? EnterAssetsInputs.Tag : EnterAssetsInputs.SerialNumber;
            }

            if((focusedInput == EnterAssetsInputs.Tag) && CanScanTag)
            {
                ParseTagHardwareScan(value);
            }
            else if(focusedInput == EnterAssetsInputs.SerialNumber)
            {
                //when action requires key field or display fields (key field entry mid run) we may not have this input available for SN either.  Default to tag entry until we have a third option.
                if(serialNumberInput == null)
                {
                    if(tagInput != null)
                    {
                        ParseTagHardwareScan(value);
                    }
                    else
                    {
                        ParentAdapter.ShowToast(LocalizableStrings.SerialNumberScanningUnavailable);
                    }
                }
                else
                {
                    ParseSerialHardwareScan(value);
                }
            }

            // All work above is synchronous; this only awaits an already completed task.
            await Task.FromResult(true);
        }

        /// <summary>
        /// True when a tag input exists, or when the action has no selected asset and no current
        /// tag outside serial-number entry, or when a temporary tag value was scanned. Example: no
        /// tag input, no selected asset, a current tag and EntryType SerialNumber gives true
        /// through the second clause.
        /// </summary>
        private bool CanScanTag
        {
            get
            {
                return (tagInput != null) ||
                       !((action.SelectedAsset != null) ||
                         ((action.CurrentTag != null) && (action.CurrentTag != null && (action.EntryType != AssetEntryType.SerialNumber)))) ||
                       action.ScannedTemporaryTagValue.HasValue();
            }
        }

        /// <summary>
        /// CanScanTag can be true while tagInput is null, so this guard reports failure instead of
        /// dereferencing it.
        /// </summary>
        private void ParseTagHardwareScan(string value)
        {
            if(tagInput == null)
            {
                NotifyUser(false);
                return;
            }

            // The specification factory is resolved on each scan rather than held in a field.
            var scannedItemSpecFactory = IoC.Resolve<ScannedItemSpecificationFactory>();
            var specification = scannedItemSpecFactory.SpecificationFor(ScanItemType.Tag);

            var scannedItem = ScannedItem.FromHardwareScan(value);
            // The item must satisfy the tag specification and carry a non-empty tag value; either
            // failure goes to the error branch.
            if(specification.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
            {
                if(action.RequiresTempTagOnFinalScan)
                {
                    if(!requireCustomerOwnedTempTagSpec.IsSatisfiedBy(scannedItem.TagValueOrDefault()))
                    {
                        ParentAdapter.ShowToast(requireCustomerOwnedTempTagSpec.ErrorMessage);
                        // Each outcome ends with NotifyUser, passing true only when the tag was
                        // stored in the input.
                        NotifyUser(false);
                    }
                    else
                    {
                        tagInput.Value = scannedItem;
                        NotifyUser(true);
                    }
                }
                else
                {
                    var tempTagEntry = new TemporaryTagEntry()
                    {
                        TagValue = scannedItem.TagValueOrDefault()
                    };
                    // As in ScanTag, matching the temporary tag specification is the rejection
                    // case.
                    if(temporaryTagSpecification.IsSatisfiedBy(tempTagEntry).IsValid)
                    {
                        ParentAdapter.ShowToast(LocalizableStrings.CannotUseTemporaryTagAsNewBarcode);
                        NotifyUser(false);
                    }
                    else
                    {
                        var assetEntry = new AssetEntry() {
                            Tag = scannedItem.Tag
                        };
                        if(!rangedTrackNumRuleSpec.IsSatisfiedBy(assetEntry))
                        {
                            ParentAdapter.ShowToast(rangedTrackNumRuleSpec.ErrorMessage);
                            NotifyUser(false);
                        }
                        else
                        {
                            tagInput.Value = scannedItem;
                            NotifyUser(true);
                        }
                    }
                }
            }
            else
            {
                // Uses the specification's message for this item, falling back to the generic
                // invalid-tag text when it returns null.
                ParentAdapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidAssetTagErrorMessage);
                NotifyUser(false);
            }
        }

        /// <summary>
        /// Without a serial input the scan is handed to tag parsing when a tag input exists,
        /// otherwise it is reported as failed.
        /// </summary>
        private void ParseSerialHardwareScan(string value)
        {
            if(serialNumberInput == null)
            {
                if(tagInput != null)
                {
                    ParseTagHardwareScan(value);
                }
                else
                {
                    NotifyUser(false);
                }
                return;
            }

            var scannedItemSpecFactory = IoC.Resolve<ScannedItemSpecificationFactory>();
            var specification = scannedItemSpecFactory.SpecificationFor(ScanItemType.SerialNumber);

            var scannedItem = ScannedItem.FromHardwareScan(value);
            // Same acceptance test as tag scans but against the serial-number specification; there
            // are no temporary tag or range checks for serials.
            if(specification.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
            {
                serialNumberInput.Value = scannedItem.TagValueOrDefault();
                NotifyUser(true);
            }
            else
            {
                // Falls back to the generic invalid serial number text when the specification
                // gives no message.
                ParentAdapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidSerialNumberErrorMessage);
                NotifyUser(false);
            }
        }

        #endregion
    }
}
