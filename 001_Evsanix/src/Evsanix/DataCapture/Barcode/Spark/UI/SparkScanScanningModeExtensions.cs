using System;

namespace Evsanix.DataCapture.Barcode.Spark.UI
{
    internal static class SparkScanScanningModeExtensions
    {
        /// <summary>
        /// Wraps a native scanning mode in its managed counterpart.
        /// </summary>
        internal static ISparkScanScanningMode FromNative(this SparkScanScanningModeInternal scanningMode)
        {
            switch (scanningMode)
            {
                case null:
                    return null;
                case SparkScanScanningModeInternal.Target target:
                    return new SparkScanScanningModeTarget(target);
                case SparkScanScanningModeInternal.Default @default:
                    return new SparkScanScanningModeDefault(@default);
                default:
                    throw new ArgumentException($"Unknown scanning mode {scanningMode.GetType()}.", nameof(scanningMode));
            }
        }
    }
}
