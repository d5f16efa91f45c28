/*
 * Drives the RFID scanner settings screen, where the user picks a scanner hardware type, pairs a
 * Bluetooth LE reader when needed, and checks scanning by listing each tag read. Both choices are
 * saved straight to the preferences manager, and every change clears the scanned tags and redraws
 * the display from the stored preferences. Incoming hardware scans are pushed onto a thread-safe
 * stack, so the shown list runs newest first. Closing the screen, and any non-empty scan while an
 * RFID scanner is set, also turn on the barcode hardware flag and make hardware scanning the
 * preferred method.
 */
using System.Collections.Concurrent;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Infrastructure.Interfaces;
using Hardware = TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers;

public class RfidSettingsController : BaseModalController<IRfidSettingsAdapter, RfidSettingsController>
{
    /// <summary>
    /// Scans may arrive from hardware callbacks on other threads; a stack lists its tags newest
    /// first.
    /// </summary>
    private readonly ConcurrentStack<string> scannedTags;
    
    private readonly Hardware.IPreferencesManager preferencesManager;
    private readonly Hardware.IBluetoothLeProvider bluetoothLeProvider;

    private SearchableRowComponentController<SelectableRfidHardwareType> hardwareTypeRow;
    private SearchableRowComponentController<Hardware.BluetoothLeDevice> pairedDeviceRow;

    public RfidSettingsController(IRfidSettingsAdapter adapter) : base(adapter)
    {
        scannedTags = new ConcurrentStack<string>();
        preferencesManager = IoC.Resolve<Hardware.IPreferencesManager>();
        bluetoothLeProvider = IoC.Resolve<Hardware.IBluetoothLeProvider>();
    }

    protected override async Task InitializeAsync()
    {
        // Barcode scans are refused and RFID scans are accepted many at a time, so a series of
        // tags can be read while testing.
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Never;
        Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleRfidScanCheck;
        // Starts as null rather than an empty list; the first clear or scan replaces it with a
        // list.
        Adapter.ScannedTags = null;

        Adapter.OnClearPressed = ClearTags;

        hardwareTypeRow = new SearchableRowComponentController<SelectableRfidHardwareType>(
            Adapter.HardwareTypeRow,
            Adapter,
            SearchOptions.RfidDeviceTypes,
            new SearchableRowConfig<SelectableRfidHardwareType>
            {
                SelectedActionAsync = async (type, _) =>
                {
                    // The new type is saved at once, before the rest of this handler runs.
                    preferencesManager.RfidHardwareScannerType = type.ScannerType;

                    // Only the TrovanLID710 uses a paired Bluetooth device, so any other type
                    // removes the stored pairing.
                    if (type.ScannerType is not Hardware.RfidHardwareScannerType.TrovanLID710)
                    {
                        await preferencesManager.SetPairedBluetoothRfidDeviceAsync(null);
                    }

                    // When the RFID scanner is set to GenericHid, a barcode scanner also set to
                    // GenericHid is changed to None, so the two are never both GenericHid.
                    if (type.ScannerType == Hardware.RfidHardwareScannerType.GenericHid
                        && preferencesManager.BarcodeHardwareScannerType == Hardware.BarcodeHardwareScannerType.GenericHid)
                    {
                        preferencesManager.BarcodeHardwareScannerType = Hardware.BarcodeHardwareScannerType.None;
                    }

                    // Tags read with the previous hardware are dropped so the test list matches
                    // the new setting.
                    ClearTags();
                    UpdateDisplay();
                    ConfigureTrovanLid710();
                },
            });

        hardwareTypeRow.Initialize();

        pairedDeviceRow = new SearchableRowComponentController<Hardware.BluetoothLeDevice>(
            Adapter.PairedDeviceRow,
            Adapter,
            SearchOptions.TrovanLid710SearchOptions,
            new SearchableRowConfig<Hardware.BluetoothLeDevice>
            {
                SelectedActionAsync = async (device, _) =>
                {
                    var currentDevice = preferencesManager.PairedBluetoothRfidDevice;
                    // The connection is dropped only when a different device, compared by address
                    // ignoring case, was paired; choosing the same device again keeps it.
                    if (currentDevice is not null && !currentDevice.Address.EqualsIgnoreCase(device.Address))
                    {
                        bluetoothLeProvider.DisconnectFromCurrentDevice();
                    }

                    await preferencesManager.SetPairedBluetoothRfidDeviceAsync(device);
                    ClearTags();
                    UpdateDisplay();
                    ConfigureTrovanLid710();
                },
            });

        pairedDeviceRow.Initialize();

        Adapter.DoneAsync = DoneAsync;

        UpdateDisplay();
    }

    private void ClearTags()
    {
        scannedTags.Clear();
        // Gives the adapter an empty list instead of null after the stack is cleared.
        Adapter.ScannedTags = scannedTags.ToList();
    }

    private void UpdateDisplay()
    {
        Hardware.RfidHardwareScannerType hardwareType = preferencesManager.RfidHardwareScannerType;
        SetInstructionText(hardwareType);
        Adapter.HardwareTypeRow.SelectedText = hardwareType.GetFriendlyName();

        // The paired device row is shown only for the TrovanLID710, the one type that uses a
        // Bluetooth device.
        Adapter.PairedDeviceVisible = hardwareType is Hardware.RfidHardwareScannerType.TrovanLID710;
        // Shows the paired device's display name, or the "None" text when no device is stored.
        Adapter.PairedDeviceRow.SelectedText = preferencesManager.PairedBluetoothRfidDevice.NullOr(d => d.DisplayName, LocalizableStrings.None);
    }

    private async Task DoneAsync()
    {
        // Raises the barcode-scanner flag when an RFID scanner is set; it is not lowered here.
        // When one is set, scanning through hardware also becomes the preferred method.
        if (preferencesManager.HasRfidHardwareScanner)
        {
            await preferencesManager.SetHasBarcodeHardwareScannerAsync(true);
            preferencesManager.PreferredScanMethod = "hardware";
        }

        Adapter.CancelAndDismiss();
    }

    private void SetInstructionText(Hardware.RfidHardwareScannerType scannerType)
    {
        // GenericHid asks the user to tap to pick a device; TrovanLID710 shows either a
        // ready-for-test or an unpaired message depending on whether a device is stored; other
        // types show no instructions.
        Adapter.Instructions = scannerType switch
        {
            Hardware.RfidHardwareScannerType.GenericHid => LocalizableStrings.TapToSelectRfidDevice,
            Hardware.RfidHardwareScannerType.TrovanLID710 =>
                preferencesManager.PairedBluetoothRfidDevice.NullOr(
                    _ => LocalizableStrings.RfidScanCheckInstructionsBleReadyForTest,
                    LocalizableStrings.RfidScanCheckInstructionsBleDeviceUnpaired),
            _ => null,
        };
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        // Empty scan values are ignored, so they are neither listed nor confirmed to the user.
        if (value.DoesNotHaveValue()) { return; }

        scannedTags.Push(value);

        // The stack is copied for the adapter, giving the newest tag first; after scans "A" then
        // "B" the list is B, A.
        Adapter.ScannedTags = scannedTags.ToList();

        NotifyUser(success: true);

        // These are the same settings DoneAsync applies, so a working scan turns on hardware
        // scanning even if the screen is left another way.
        if (value.HasValue() && preferencesManager.HasRfidHardwareScanner)
        {
            await preferencesManager.SetHasBarcodeHardwareScannerAsync(true);
            preferencesManager.PreferredScanMethod = "hardware";
        }
    }
}
