/*
 * Turns the Java-side UI listener callbacks of a SparkScanView into .NET EventHandler calls. Each
 * callback wraps its argument in event args and raises the matching handler, giving the stored
 * view as sender. Handlers are public fields that callers assign, and IsEmpty reports when none
 * are attached.
 */
using System;
using Evsanix.DataCapture.Barcode.Spark.UI;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Spark.Capture
{
    internal class SparkScanViewUiListenerImplementor : Java.Lang.Object, ISparkScanViewUiListener
    {
        /// <summary>
        /// Reported as the sender of every event, regardless of the view argument a callback
        /// receives. The constructor rejects null.
        /// </summary>
        private readonly SparkScanView sender;
        
        public EventHandler<SparkScanViewEventArgs>? OnBarcodeCountButtonTapHandler;
        public EventHandler<SparkScanViewEventArgs>? OnFastFindButtonTapHandler;
        public EventHandler<ScanningModeChangeEventArgs>? OnScanningModeChangeHandler;
        
        public SparkScanViewUiListenerImplementor(SparkScanView sender)
        {
            this.sender = ArgumentValidation.RequireNotNull(sender, nameof(sender));
        }
        
        public void OnBarcodeCountButtonTap(SparkScanView view)
        {
            OnBarcodeCountButtonTapHandler?.Invoke(sender, new SparkScanViewEventArgs(view));
        }

        public void OnFastFindButtonTap(SparkScanView view)
        {
            OnFastFindButtonTapHandler?.Invoke(sender, new SparkScanViewEventArgs(view));
        }

        public void OnScanningModeChange(SparkScanScanningModeInternal newScanningMode)
        {
            // The native scanning mode is converted with FromNative before it is put into the
            // event args.
            OnScanningModeChangeHandler?.Invoke(sender, new ScanningModeChangeEventArgs(newScanningMode.FromNative()));
        }
        
        /// <summary>
        /// Returns true only when all three handlers are null; a single attached handler makes it
        /// false.
        /// </summary>
        public static bool IsEmpty(SparkScanViewUiListenerImplementor value)
        {
            return value.OnBarcodeCountButtonTapHandler is null &&
                   value.OnFastFindButtonTapHandler is null &&
                   value.OnScanningModeChangeHandler is null;
        }
    }
}
