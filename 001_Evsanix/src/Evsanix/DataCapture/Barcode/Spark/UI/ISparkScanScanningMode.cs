/*
 * Two scanning-mode wrappers implement `ISparkScanScanningMode`, and each holds one internal
 * object of the matching kind, Target or Default. The public constructors build that object from a
 * behavior and a precision. The internal constructors wrap an existing one. Both properties read
 * straight from the held object, and `ToNative` returns that same object.
 */
using System.Runtime.CompilerServices;
using Com.Evsanix.Datacapture.Core.Internal;
using Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Spark.UI
{
    public class SparkScanScanningModeTarget : ISparkScanScanningMode
    {
        /// <summary>
        /// Readonly and set once by one of the two constructors; every later read goes through this
        /// instance.
        /// </summary>
        private readonly SparkScanScanningModeInternal.Target nativeInstance;

        public SparkScanScanningModeTarget(SparkScanScanningBehavior scanningBehavior,
                                           SparkScanScanningPrecision scanningPrecision)
        {
            nativeInstance = new SparkScanScanningModeInternal.Target(scanningBehavior, scanningPrecision);
        }

        internal SparkScanScanningModeTarget(SparkScanScanningModeInternal.Target instance)
        {
            // The value that comes back from `ArgumentValidation.RequireNotNull` is stored;
            // `nameof` supplies the parameter name passed to it.
            nativeInstance = ArgumentValidation.RequireNotNull(instance, nameof(instance));
        }

        /// <summary>
        /// Not cached here, so each read gets the held object's current value.
        /// </summary>
        public SparkScanScanningBehavior ScanningBehavior => nativeInstance.ScanningBehavior;
        public SparkScanScanningPrecision ScanningPrecision => nativeInstance.ScanningPrecision;

        /// <summary>
        /// Explicit implementation, so `ToNative` can be called only through an
        /// `ISparkScanScanningMode` reference, and it returns the stored object, not a new one.
        /// </summary>
        SparkScanScanningModeInternal ISparkScanScanningMode.ToNative()
        {
            return nativeInstance;
        }
    }

    /// <summary>
    /// Built the same way as `SparkScanScanningModeTarget` but holds the Default kind, so the type
    /// you construct decides which native kind is produced.
    /// </summary>
    public class SparkScanScanningModeDefault : ISparkScanScanningMode
    {
        private readonly SparkScanScanningModeInternal.Default nativeInstance;

        public SparkScanScanningModeDefault(SparkScanScanningBehavior scanningBehavior,
                                            SparkScanScanningPrecision scanningPrecision)
        {
            nativeInstance = new SparkScanScanningModeInternal.Default(scanningBehavior, scanningPrecision);
        }

        internal SparkScanScanningModeDefault(SparkScanScanningModeInternal.Default instance)
        {
            // Stores the result of the null check, as the Target wrapper does.
            nativeInstance = ArgumentValidation.RequireNotNull(instance, nameof(instance));
        }

        public SparkScanScanningBehavior ScanningBehavior => nativeInstance.ScanningBehavior;
        public SparkScanScanningPrecision ScanningPrecision => nativeInstance.ScanningPrecision;

        /// <summary>
        /// Hands back the stored Default instance, typed as the shared internal base.
        /// </summary>
        SparkScanScanningModeInternal ISparkScanScanningMode.ToNative()
        {
            return nativeInstance;
        }
    }
}
