/*
 * Per-screen scanner options: multi-scan defaults to on and the preferred mode defaults to Rfid.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public class RfidScannerOptions
    {
        public string ScreenSettingsKey { get; set; }
        public bool AllowMultiScan { get; set; } = true;
        public ScannerType PreferredScannerMode { get; set; } = ScannerType.Rfid;
        public ScannerType? RequiredScannerMode { get; set; }
        /// <summary>
        /// A set RequiredScannerMode wins, so a null requirement with preferred Rfid gives Rfid.
        /// </summary>
        public ScannerType ScannerMode => RequiredScannerMode ?? PreferredScannerMode;
    }
}
