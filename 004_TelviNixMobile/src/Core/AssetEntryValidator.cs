/*
 * Checks an asset tag against the tag-pattern specification, then changes the asset in place by
 * removing a checksum digit and a prefix when the matched pattern calls for them. Hardware scans
 * go through Validate, which also rejects an asset equal to one already in the given list. Manual
 * entries may instead be accepted after the user confirms, when the device configuration allows
 * it. Results reach the caller through the return value and the optional notify and message
 * callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core
{
    public class AssetEntryValidator
    {
        /// <summary>
        /// Besides testing, this specification exposes MatchedPattern and ErrorMessage from its
        /// last IsSatisfiedBy call, so both are read only after that call on the same asset.
        /// </summary>
        private readonly ValidAssetTagSpecification assetTagSpec;
        private readonly Mod43ChecksumSpecification mod43ChecksumSpec;
        private readonly PrefixValidationSpecification prefixValidationSpec;
        private readonly IDeviceConfigManager deviceConfigManager;

        public AssetEntryValidator(
            ValidAssetTagSpecification assetTagSpec,
            Mod43ChecksumSpecification checksumSpec,
            PrefixValidationSpecification prefixValidationSpec,
            IDeviceConfigManager deviceConfigManager)
        {
            this.assetTagSpec = assetTagSpec;
            mod43ChecksumSpec = checksumSpec;
            this.prefixValidationSpec = prefixValidationSpec;
            this.deviceConfigManager = deviceConfigManager;
        }

        /// <summary>
        /// On a tag failure the error message is sent before notify(false), while on a duplicate
        /// the order is reversed; success invokes notify(true) and returns true, with the asset
        /// possibly shortened by the steps below.
        /// </summary>
        public bool Validate(AssetEntry asset, IEnumerable<AssetEntry>? existingAssets = null, System.Action<bool> notifyAction = null, System.Action<string> errorMessageAction = null)
        {
            if (!assetTagSpec.IsSatisfiedBy(asset))
            {
                errorMessageAction?.Invoke(assetTagSpec.ErrorMessage);
                notifyAction?.Invoke(false);
                return false;
            }

            // The checksum digit is dropped before the prefix test so that PrefixValidation sees
            // the tag value without it; both steps change the asset passed in.
            if (mod43ChecksumSpec.IsSatisfiedBy(assetTagSpec.MatchedPattern))
            {
                Mod43ChecksumSpecification.DropChecksumDigit(asset);
            }

            var prefixValidation = new PrefixValidation { Pattern = assetTagSpec.MatchedPattern, Value = asset.TagValueOrDefault() };
            if (prefixValidationSpec.IsSatisfiedBy(prefixValidation))
            {
                prefixValidationSpec.DropPrefix(asset);
            }

            // Duplicates are compared after these changes using AssetEntry.Equals, and a null list
            // skips the check.
            if (existingAssets != null && existingAssets.Any(a => a.Equals(asset)))
            {
                notifyAction?.Invoke(false);
                errorMessageAction?.Invoke(LocalizableStrings.AssetAlreadyAdded.FormatUsing(asset.DisplayName));
                return false;
            }

            notifyAction?.Invoke(true);
            return true;
        }

        /// <summary>
        /// Builds the asset from the raw scan and returns it with the changes made by Validate, or
        /// null when Validate rejects it.
        /// </summary>
        public AssetEntry? ValidateHardwareScan(string value, IEnumerable<AssetEntry>? existingAssets = null, System.Action<bool> notifyAction = null, System.Action<string> errorMessageAction = null)
        {
            var asset = AssetEntry.FromHardwareScan(value);

            if (!Validate(asset, existingAssets, notifyAction, errorMessageAction))
            {
                return null;
            }

            return asset;
        }

        /// <summary>
        /// Unlike Validate, this never checks for duplicates and invokes notify only on failure or
        /// before the confirmation prompt, so a success invokes no callback.
        /// </summary>
        public async Task<bool> ValidateManualEntry(IAdapter adapter, AssetEntry asset, System.Action<bool> notifyAction, System.Action<string> messageAction)
        {

            if (!assetTagSpec.IsSatisfiedBy(asset))
            {
                var config = deviceConfigManager.Current;
                if (config.AllowSkippingValidationForKeyedInTrackNum)
                {
                    // A configured message is used when it has a value, otherwise the localized
                    // default.
                    var message = config.SkipKeyedInTrackNumValidationMessage.HasValue()
                        ? config.SkipKeyedInTrackNumValidationMessage
                        : LocalizableStrings.SkipKeyedInTrackNumValidationMessage;
                    notifyAction?.Invoke(false);

                    // Choosing the Use button continues to the steps below; declining returns
                    // false with no message callback.
                    if (!await adapter.ConfirmAsync(LocalizableStrings.SkipKeyedInTrackNumValidationTitle, message, LocalizableStrings.ButtonUse, LocalizableStrings.ButtonDontUse))
                    {
                        return false;
                    }
                }
                else
                {
                    notifyAction?.Invoke(false);
                    messageAction?.Invoke(assetTagSpec.ErrorMessage);
                    return false;
                }
            }

            if (mod43ChecksumSpec.IsSatisfiedBy(assetTagSpec.MatchedPattern))
            {
                Mod43ChecksumSpecification.DropChecksumDigit(asset);
            }

            var prefixValidation = new PrefixValidation { Pattern = assetTagSpec.MatchedPattern, Value = asset.TagValueOrDefault() };
            if (prefixValidationSpec.IsSatisfiedBy(prefixValidation))
            {
                prefixValidationSpec.DropPrefix(asset);
            }

            return true;
        }
    }
}
