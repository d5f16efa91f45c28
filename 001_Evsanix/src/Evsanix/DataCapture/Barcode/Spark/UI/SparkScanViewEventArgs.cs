using System;

namespace Evsanix.DataCapture.Barcode.Spark.UI
{
    /// <summary>
    /// The arguments of the SparkScanView button events: the view that was tapped.
    /// </summary>
    public class SparkScanViewEventArgs : EventArgs
    {
        public SparkScanViewEventArgs(SparkScanView view)
        {
            this.View = view;
        }

        public SparkScanView View { get; }
    }
}
