namespace Evsanix.DataCapture.Barcode.Spark.UI
{
    /// <summary>
    /// A scanning mode of SparkScan: the managed face of a native SparkScanScanningMode.
    /// </summary>
    public interface ISparkScanScanningMode
    {
        /// <summary>
        /// The native mode that this managed mode stands for.
        /// </summary>
        internal SparkScanScanningModeInternal ToNative();
    }
}
