/*
 * Whether RFID scans are refused, limited to a single scan, or taken in multiples.
 */
namespace TelviNix.Mobile.Enums;

public enum RfidScanAcceptance
{
    Never,
    SingleScanOnly,
    MultipleScan
}
