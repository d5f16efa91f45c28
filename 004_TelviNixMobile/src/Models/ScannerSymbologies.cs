/*
 * Scanner symbologies numbered implicitly from Code39 = 1, so each later member is one more than
 * the one before it.
 */
namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates valid Scan Symbologies.
    /// </summary>
    public enum ScannerSymbologies
    {
        Code39 = 1,
        /// <summary>
        /// Code128 is 2 and GS1Bar ends at 10; inserting or moving a member renumbers every member
        /// after it.
        /// </summary>
        Code128,
        QRCode,
        DataMatrix,
        Interleaved2Of5,
        EAN13,
        EAN8,
        UPCA,
        UPCE,
        GS1Bar
    }
}
