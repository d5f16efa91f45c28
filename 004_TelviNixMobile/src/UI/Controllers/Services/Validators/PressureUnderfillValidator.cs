/*
 * Checks that a fill action's pressure is not below any entered asset's working pressure.
 * IsSatisfiedBy checks either a single asset or every asset inside a container that has an id. It
 * collects underfill lines and the tags of assets that lack a unit of measure. If any underfill is
 * found, the user is asked to confirm, and missing-unit tags are added to the prompt. Otherwise,
 * missing units only produce a toast and the check passes. The two lists are reused across calls,
 * so each call clears them first.
 */
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

using TelviNix.Mobile.Core.UnitOfMeasureConversion;

namespace TelviNix.Mobile.UI.Controllers.Services.Validators
{
    public class PressureUnderfillValidator
    {
        private readonly IAdapter adapter;
        private readonly DeviceConfig deviceConfig;
        private readonly UnitOfMeasureConverterService unitOfMeasureConverterService;
        /// <summary>
        /// Holds one "tag: message" line for each asset whose working pressure is higher than the
        /// fill pressure.
        /// </summary>
        private readonly List<string> underFillMessages = new List<string>();
        /// <summary>
        /// Holds the display tags of assets whose pressure value has no unit while units of measure
        /// are enabled.
        /// </summary>
        private readonly List<string> missingUnitOfMeasureTags = new List<string>();

        public PressureUnderfillValidator(IAdapter adapter)
        {
            this.adapter = adapter;
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            unitOfMeasureConverterService = IoC.Resolve<UnitOfMeasureConverterService>();
        }

        public async Task<bool> IsSatisfiedBy(ItemEntryResult itemEntryResult, IAction action, AssetsEntryOptions options)
        {
            underFillMessages.Clear();
            missingUnitOfMeasureTags.Clear();

            if (!options.CheckForPressureUnderfill)
            {
                return true;
            }

            // Non-fill actions, and fills with no pressure set, have nothing to compare against,
            // so they pass.
            if (!(action is FillAction fillAction) || fillAction.Pressure == null)
            {
                return true;
            }

            if (IsEnteredAssetAContainer(itemEntryResult.Asset))
            {
                itemEntryResult.Asset.CastAs<ContainerEntry>().AssetsInContainer.Each(ae => ValidateOneAsset(fillAction, ae));
            }
            else
            {
                ValidateOneAsset(fillAction, itemEntryResult.Asset);
            }

            if (underFillMessages.Any())
            {
                return await GetConfirmationForUnderFill();
            }

            ShowMissingUnitOfMeasureWarning();

            return true;
        }

        /// <summary>
        /// A ContainerEntry without an AssetId is checked as a single asset rather than through its
        /// contents.
        /// </summary>
        private bool IsEnteredAssetAContainer(AssetEntry assetEntry)
        {
            return assetEntry is ContainerEntry && assetEntry.AssetId.HasValue;
        }

        private void ValidateOneAsset(FillAction fillAction, AssetEntry assetEntry)
        {
            // The asset's pressure is its working pressure custom info property. Assets without it,
            // or with a value that does not parse as a decimal, are skipped without a message.
            var pressureAssetInfo = assetEntry.CustomAssetInfoProperties?.FirstOrDefault(cai => cai.TypeId == CustomAssetInfoTypeIds.WorkingPressure);

            if (pressureAssetInfo == null || !decimal.TryParse(pressureAssetInfo.Value, out decimal assetPressure))
            {
                return;
            }

            // With units enabled, the asset's value is converted into the fill pressure's unit
            // before the comparison. Without units, both numbers are compared as they are.
            if (deviceConfig.EnableUnitsOfMeasure)
            {
                if (!pressureAssetInfo.UnitOfMeasureId.HasValue)
                {
                    missingUnitOfMeasureTags.Add(assetEntry.TagForDisplay);
                    return;
                }

                assetPressure = unitOfMeasureConverterService.ConvertValueToDifferentUnitOfMeasure(pressureAssetInfo.UnitOfMeasureId.Value, pressureAssetInfo.Value.ToDecimal(), fillAction.Pressure.UnitOfMeasure.Id);
            }

            // For example, a fill pressure of 150 and a working pressure of 200 gives 200 > 150,
            // so an underfill line is added. Equal values pass.
            if (assetPressure > fillAction.Pressure.Value)
            {
                var message = LocalizableStrings.FillPressureX0X2LessThanWorkingPressureX1X2.FormatUsing(fillAction.Pressure.Value, assetPressure, fillAction.Pressure.UnitOfMeasure.ItemDisplayName);
                underFillMessages.Add("{0}: {1}".FormatUsing(assetEntry.TagForDisplay, message));
            }
        }

        private async Task<bool> GetConfirmationForUnderFill()
        {
            // This is the same list object as underFillMessages, so the extra lines are appended
            // to that list itself until the next call clears it.
            var confirmationLines = underFillMessages;
            if (missingUnitOfMeasureTags.Any())
            {
                confirmationLines.Add(GetMissingUnitOfMeasureMessage());
            }

            // The blank line separates the findings from the closing question.
            confirmationLines.Add(string.Empty);
            confirmationLines.Add(LocalizableStrings.WouldLikeToContinue);

            var confirmMessage = string.Join(Environment.NewLine, confirmationLines);
            // The result of the confirmation dialog becomes the result of IsSatisfiedBy.
            return await adapter.ConfirmAsync(LocalizableStrings.AssetUnderFilledTitle, confirmMessage, LocalizableStrings.Yes, LocalizableStrings.No);
        }

        private void ShowMissingUnitOfMeasureWarning()
        {
            if (missingUnitOfMeasureTags.Any())
            {
                adapter.ShowToast(GetMissingUnitOfMeasureMessage());
            }
        }

        private string GetMissingUnitOfMeasureMessage()
        {
            // For example, tags A1 and B2 give "A1, B2: " followed by the localized missing-unit
            // text.
            var assetList = string.Join(", ", missingUnitOfMeasureTags);
            return "{0}: {1}".FormatUsing(assetList, LocalizableStrings.UnderfillCheckMissingUnitOfMeasure);
        }
    }
}
