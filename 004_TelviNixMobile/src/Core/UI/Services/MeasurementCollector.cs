/*
 * Prompts the user for a volume or weight measurement when an asset's fill-by method calls for
 * one, and stores the result on the asset. CollectAsync picks the measurement kind from the method
 * string. ShowModalAndAssign alerts the user, pauses the scanner, shows the collect-measurement
 * modal and assigns the value through a setter delegate. The result is true when no measurement is
 * needed or one was entered, and false when the modal returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Enums;


namespace TelviNix.Mobile.Core.UI.Services
{
    public class MeasurementCollector : IMeasurementCollector
    {
        private readonly INavigationProvider navigationProvider;
        private readonly IVibrationProvider vibrationProvider;
        private readonly DeviceConfig deviceConfig;

        public MeasurementCollector()
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        public async Task<bool> CollectAsync(IAdapter adapter, AssetEntry asset,
            IBarcodeScanner barcodeScanner, string fillByMethod)
        {
            // This reset runs before the fill-by check, so a server volume is discarded even when
            // no measurement is then collected.
            if (asset.HasServerVolumeSet)
            {
                // Clear the server volume because we'll have our own measurement
                asset.Volume = new Measurement();
            }

            const string variableVolumeMethod = "Variable Volume";
            const string variableWeightMethod = "Variable Weight";

            // A null or empty method means there is nothing to collect.
            if (fillByMethod.DoesNotHaveValue())
                return true;

            // Method names are compared exactly and case-sensitively; any other non-empty value
            // needs no measurement and falls through to true.
            if (fillByMethod == variableVolumeMethod)
            {
                var optionsVolume = CollectMeasurementOptions.Volume(deviceConfig.EnableUnitsOfMeasure);

            	return await ShowModalAndAssign(adapter, asset, barcodeScanner, optionsVolume,
                     (a, m) => a.Volume = m);
			}

            if (fillByMethod == variableWeightMethod)
            {
                var optionsWeight = CollectMeasurementOptions.Weight(deviceConfig.EnableUnitsOfMeasure);

                return await ShowModalAndAssign(adapter, asset, barcodeScanner, optionsWeight,
                    (a, m) => a.Weight = m);
            }
            return true;
		}

        private async Task<bool> ShowModalAndAssign(IAdapter adapter, AssetEntry asset,
            IBarcodeScanner barcodeScanner, CollectMeasurementOptions options,
            Action<AssetEntry, Measurement> assign)
        {
            adapter.PlaySound(Sound.SelectionNeeded);
            vibrationProvider.VibrateSelectionNeeded();
            // Data is replaced with one row that labels the asset by its display name.
            options.Data = new List<(string, string)>
            {
                (LocalizableStrings.LabelAsset, asset.DisplayName),
            };

            // A null scanner is allowed. This method pauses the scanner but never resumes it, so
            // resuming is left to the caller.
            if (barcodeScanner != null)
                await barcodeScanner.Pause();

            var measurement = await navigationProvider.ShowModalAsync<Measurement>(adapter, MobileViews.CollectMeasurement, options);

            if (measurement != null)
            {
                assign(asset, measurement);
                return true;
            }

            // A null result leaves the asset unchanged and shows a measurement-required error
            // before returning false.
            await adapter.ShowErrorMessageAsync(LocalizableStrings.MeasurementRequired,
                LocalizableStrings.MeasurementRequiredTitle);
            return false;
        }
    }
}
