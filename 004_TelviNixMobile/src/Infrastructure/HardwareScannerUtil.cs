/*
 * Checks a hardware scanner string against the rule for the requested item types, returning the
 * tag value on success and null on failure. Each outcome is signalled with a sound and an optional
 * vibration. A failure also shows a toast with the specification's localized message, or a generic
 * invalid-tag text.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.Infrastructure
{
    public static class HardwareScannerUtil
    {
        public static string GetValueFromHardwareScan(IAdapter adapter, string value, ScanItemsOptions options)
        {
            var barcodeSpecification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(options.ItemTypes);
            barcodeSpecification.Options = options;
            var barcode = ScannedItem.FromHardwareScan(value);
            if (barcodeSpecification.IsSatisfiedBy(barcode))
            {
                NotifyUser(adapter, true);
                return barcode.TagValueOrDefault();
            }
            else
            {
                // Falls back to the generic message when the specification returns no message.
                adapter.ShowToast(barcodeSpecification.LocalizedErrorMessageFor(barcode) ?? LocalizableStrings.InvalidTagErrorMessage);
                NotifyUser(adapter, false);
            }
            return null;
        }

        /// <summary>
        /// The sound always plays; vibration follows only when it is enabled in preferences, with a
        /// distinct pattern for failure.
        /// </summary>
        private static void NotifyUser(IAdapter adapter, bool success)
        {
            var preferencesManager = IoC.Resolve<IPreferencesManager>();
            var vibrationService = IoC.Resolve<IVibrationProvider>();
            adapter.PlaySound(success ? Sound.ScanSuccess : Sound.ScanFailed);
            if (!preferencesManager.VibrationEnabled) return;
            if (success)
            {
                vibrationService.Vibrate();
            }
            else
            {
                vibrationService.VibrateFailure();
            }
        }
    }
}
