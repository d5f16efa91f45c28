/*
 * Scan settings: full-screen scanning off, and duplicates ignored within five seconds.
 */
namespace TelviNix.Mobile.UI.Constants
{
    public static class ScanConstants
    {
        public const bool DisableFullScreenScanning = true;
        public const int DuplicateIgnoreLengthInSeconds = 5;
    }
}
