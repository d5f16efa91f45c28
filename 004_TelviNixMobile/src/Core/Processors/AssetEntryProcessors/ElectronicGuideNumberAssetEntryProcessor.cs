/*
 * Fills in an electronic guide number for shipped asset entries during a delivery, looking it up
 * by asset id, the delivery's trip number and the signed-in truck. Configuration decides whether
 * the step runs at all and whether a missing number blocks the entry or only asks the user. Each
 * failed prerequisite or lookup goes to one of three feedback helpers, which play a sound, vibrate
 * and show a dialog; their boolean becomes the processor's result, and a found number is written
 * onto the asset.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class ElectronicGuideNumberAssetEntryProcessor : IAssetEntryProcessor
    {
        /// <summary>
        /// Config and services are resolved once when the processor is built, so later changes to
        /// the current device config are not seen by this instance.
        /// </summary>
        readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        readonly IElectronicGuideNumbersRepository electronicGuideNumbersRepository = IoC.Resolve<IElectronicGuideNumbersRepository>();
        readonly IPreferencesManager preferencesManager = IoC.Resolve<IPreferencesManager>();

        readonly IVibrationProvider vibrationProvider = IoC.Resolve<IVibrationProvider>();

        public RfidScanAcceptance? AcceptRfidScansOverride => null;

        public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
        {
            var asset = parameters.ItemEntryResult.Asset;

            // Entries that need no guide number pass straight through as accepted.
            return !ShouldCollectElectronicGuideNumberFor(asset)
                   || await ProcessAsync(parameters.Adapter, asset);
        }

        bool ShouldCollectElectronicGuideNumberFor(IDeliverable assetEntry)
        {
            if (deviceConfig.IsUsingElectronicGuideNumbers.IsFalse())
                return false;

            if (deviceConfig.ElectronicGuideNumbersDeliveryValidationRule == FeatureTristateOptions.Hidden)
                return false;

            return assetEntry.IsShip;
        }

        async Task<bool> ProcessAsync(IAdapter adapter, AssetEntry asset)
        {
            // Because Hidden is filtered out before this point, any rule other than Required here
            // means the number is optional.
            var isRequired = deviceConfig.ElectronicGuideNumbersDeliveryValidationRule
                             == FeatureTristateOptions.Required;

            // Prerequisites are checked in order (asset id, trip number, truck, truck type) and
            // the first missing one decides the outcome: a blocking error when required, otherwise
            // the optional confirmation prompt.
            if (asset.AssetId.DoesNotHaveValue())
                return isRequired
                    ? await CannotAddAsset(adapter,
                        LocalizableStrings.AssetNotFoundForElectronicGuideNumberErrorMessageX0.FormatUsing(asset.DisplayName))
                    : await OptionalNumberMissing(adapter, asset.DisplayName);

            // The null-conditional covers a null cast result, which then fails the trip number
            // check below.
            var tripNumber = DeliveryAction?.TripNumber;

            if (tripNumber.DoesNotHaveValue())
                return isRequired
                    ? await CannotAddAsset(adapter,
                        LocalizableStrings.TripNumberNotSetForElectronicGuideNumberErrorMessageX0.FormatUsing(
                            asset.DisplayName))
                    : await OptionalNumberMissing(adapter, asset.DisplayName);

            var truck = preferencesManager?.AuthenticationSession?.InventoryLocation;

            if (truck is null)
                return isRequired
                    ? await CannotAddAsset(adapter,
                        LocalizableStrings.TruckNotSetForElectronicGuideNumberErrorMessageX0.FormatUsing(
                            asset.DisplayName))
                    : await OptionalNumberMissing(adapter, asset.DisplayName);

            // A location with no type is compared as the enum's default value.
            if (truck.Type.GetValueOrDefault() != LocationType.Truck)
                return isRequired
                    ? await CannotAddAsset(adapter,
                        LocalizableStrings.CannotFindElectronicGuideNumberForNonTruckLocationErrorMessageX0.FormatUsing(
                            asset.DisplayName))
                    : await OptionalNumberMissing(adapter, asset.DisplayName);

            var egn = electronicGuideNumbersRepository.GetFor(asset.AssetId.Value, tripNumber, truck.TId);

            // A lookup miss when required uses a different sound from the prerequisite errors
            // (ActionNeeded instead of ScanFailed) and its own message.
            if (egn is null)
                return isRequired
                    ? await RequiredNumberMissing(adapter, asset.DisplayName)
                    : await OptionalNumberMissing(adapter, asset.DisplayName);

            // The guide number is stored under its custom asset info field, overwriting any value
            // already there.
            asset.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.ElectronicGuideNumber, egn.Value);

            return true;
        }

        /// <summary>
        /// Read fresh from the app's current action on each access.
        /// </summary>
        static DeliveryAction DeliveryAction => AppData.CurrentAction.CastAs<DeliveryAction>();

        /// <summary>
        /// Hard failure: plays the failed-scan sound, waits for the user to dismiss the error, then
        /// rejects the entry.
        /// </summary>
        async Task<bool> CannotAddAsset(IAdapter adapter, string errorMessage)
        {
            adapter.PlaySound(Sound.ScanFailed);
            vibrationProvider.VibrateActionNeeded();

            await adapter.ShowErrorMessageAsync(errorMessage, LocalizableStrings.CannotAddAssetTitle);

            return false;
        }

        async Task<bool> RequiredNumberMissing(IAdapter adapter, string assetDisplayName)
        {
            adapter.PlaySound(Sound.ActionNeeded);
            vibrationProvider.VibrateActionNeeded();

            await adapter.ShowErrorMessageAsync(
                LocalizableStrings.ElectronicGuideNumberMissingErrorMessageX0.FormatUsing(assetDisplayName),
                LocalizableStrings.CannotAddAssetTitle);

            return false;
        }

        /// <summary>
        /// Soft failure: the entry is accepted or rejected by whatever ConfirmAsync returns for the
        /// add or do-not-add choice.
        /// </summary>
        async Task<bool> OptionalNumberMissing(IAdapter adapter, string assetDisplayName)
        {
            adapter.PlaySound(Sound.SelectionNeeded);
            vibrationProvider.VibrateSelectionNeeded();

            var message = LocalizableStrings.ElectronicGuideNumberMissingWarningPromptX0.FormatUsing(
                assetDisplayName);

            return await adapter.ConfirmAsync(
                LocalizableStrings.AddAssetTitle,
                message,
                LocalizableStrings.ButtonYesAddAsset,
                LocalizableStrings.ButtonDoNotAddAsset);
        }
    }
}
