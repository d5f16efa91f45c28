/*
 * Contract for a connectable RFID scanner: Connect takes options and reports success
 * asynchronously, scanned tags arrive in batches through the handler given to SetScanHandler, and
 * power level and capability flags are exposed. Callbacks for scanner appearance, connect
 * completion and connection changes are write-only properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public interface IRfidScanner
    {
        bool IsConnected { get; }
        bool CanAdjustPowerLevel { get; }
        bool HasHardwareBarcodeScanner { get; }
        bool DisplaySwitchScanTypeMenuItem { get; }
        RfidScannerOptions CurrentOptions { get; }

        Task<bool> Connect(RfidScannerOptions options);
        void Disconnect();
        void SetScanHandler(Action<List<Tag>> onTagScanHandler);
        void SetPowerLevel(int powerLevel);
        int GetPowerLevelCount();

        Action<ScannerAppearance> OnScannerAppearanceChanged { set; }
        Action OnScannerConnectAttemptCompleted { set; }
        Action<bool> OnScannerConnectionChanged { set; }
    }

    public enum ScannerAppearance
    {
        Appeared,
        Disappeared
    }
}
