using System;
using Evsanix.DataCapture.Core.Data;

namespace Evsanix.DataCapture.Barcode.Spark.Capture
{
    /// <summary>
    /// The arguments of the SparkScan listener events: the SparkScan, its session and the frame.
    /// </summary>
    public class SparkScanEventArgs : EventArgs
    {
        public SparkScanEventArgs(SparkScan sparkScan, SparkScanSession session, IFrameData frameData)
        {
            this.SparkScan = sparkScan;
            this.Session = session;
            this.FrameData = frameData;
        }

        public SparkScan SparkScan { get; }

        public SparkScanSession Session { get; }

        public IFrameData FrameData { get; }
    }
}
