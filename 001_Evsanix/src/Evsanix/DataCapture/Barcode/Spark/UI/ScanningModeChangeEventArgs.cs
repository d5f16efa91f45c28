using System;

namespace Evsanix.DataCapture.Barcode.Spark.UI
{
    /// <summary>
    /// The arguments of the SparkScanView scanning mode change event: the new mode.
    /// </summary>
    public class ScanningModeChangeEventArgs : EventArgs
    {
        public ScanningModeChangeEventArgs(ISparkScanScanningMode newScanningMode)
        {
            this.NewScanningMode = newScanningMode;
        }

        public ISparkScanScanningMode NewScanningMode { get; }
    }
}
