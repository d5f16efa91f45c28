/*
 * Drives the screen-specific RFID settings modal. InitializeAsync sets the scan acceptance modes
 * before the base initialization runs. It then wires the cancel, clear and save handlers and shows
 * the saved power for this screen's key, falling back to the global RfidPowerPercentage when the
 * key has no entry. Save updates the entry for the key if it exists, inserts a new one otherwise,
 * and writes the whole dictionary back to preferences. Each hardware scan is passed to Head on the
 * shared tag list, that list is pushed to the adapter, and the user is notified.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class RfidScreenSettingsController : BaseModalController<IRfidScreenSettingsAdapter, RfidScreenSettingsController>
    {
        private readonly List<string> scannedTags;
        private readonly IPreferencesManager preferencesManager;

        public RfidScreenSettingsController(IRfidScreenSettingsAdapter adapter) : base(adapter)
        {
            scannedTags = new List<string>();
            
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Never;
            Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

            await base.InitializeAsync();

            Adapter.Cancel = Cancel;
            Adapter.ViewTitle = LocalizableStrings.ScreenSpecificRfidSettings;
            Adapter.OnClearPressed = () =>
            {
                scannedTags.Clear();
                // After clearing, the same list instance is handed back to the adapter, so the
                // view shows an empty list.
                Adapter.ScannedTags = scannedTags;
            };

            Adapter.OnSavePressed = (val, key) =>
            {
                var existingSettings = preferencesManager.RfidScreenSettings;

                if(existingSettings.ContainsKey(key))
                {
                    existingSettings[key].PowerPercentage = val;
                }
                else
                {
                    existingSettings.Add(key, new RfidScreenSettings { PowerPercentage = val });
                }

                // The changed dictionary is assigned back through the setter rather than relying
                // only on the in-place change to the object that was read.
                preferencesManager.RfidScreenSettings = existingSettings;
            };

            var screenSettings = preferencesManager.RfidScreenSettings;
            var key = Adapter.ScreenDetails.ScreenKeyName;

            if (screenSettings.ContainsKey(key))
            {
                RfidScreenSettings settings = screenSettings[key];
                Adapter.InitDisplayedPowerLevel(settings.PowerPercentage);
            }
            else
            {
                Adapter.InitDisplayedPowerLevel(preferencesManager.RfidPowerPercentage);
            }
        }

        private void Cancel()
        {
            Adapter.CancelAndDismiss();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            scannedTags.Head(value);

            Adapter.ScannedTags = scannedTags;

            NotifyUser(true);

            // The method completes synchronously; this await exists only to satisfy the async
            // signature.
            await Task.FromResult(true);
        }
    }
}
