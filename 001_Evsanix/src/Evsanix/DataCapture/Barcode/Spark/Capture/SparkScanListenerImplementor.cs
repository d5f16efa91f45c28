/*
 * Bridges Java listener callbacks to .NET events: each scan or session-update callback wraps the
 * scan, session and frame data in a SparkScanEventArgs and raises the matching handler with the
 * stored sender.
 */
using System;
using Evsanix.DataCapture.Barcode.Spark.Capture;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Data;

namespace Evsanix.DataCapture.Barcode.Spark.Capture {
  internal class SparkScanListenerImplementor : Java.Lang.Object, ISparkScanListener {
    /// <summary>
    /// Reported as the source of every raised event instead of the SparkScan passed to the
    /// callback; the constructor rejects null.
    /// </summary>
    private readonly object sender;

    public EventHandler<SparkScanEventArgs> OnBarcodeScannedHandler;
    public EventHandler<SparkScanEventArgs> OnSessionUpdatedHandler;

    public SparkScanListenerImplementor(object sender) {
      this.sender = ArgumentValidation.RequireNotNull(sender, nameof(sender));
    }

    public void OnBarcodeScanned(SparkScan sparkScan, SparkScanSession session, IFrameData frameData) {
      // With no subscriber, the callback does nothing and builds no event args.
      OnBarcodeScannedHandler?.Invoke(sender, new SparkScanEventArgs(sparkScan, session, frameData));
    }

    public void OnSessionUpdated(SparkScan sparkScan, SparkScanSession session, IFrameData frameData) {
      OnSessionUpdatedHandler?.Invoke(sender, new SparkScanEventArgs(sparkScan, session, frameData));
    }

    /// <summary>
    /// True only when neither handler is set; a null value throws NullReferenceException.
    /// </summary>
    internal static bool IsEmpty(SparkScanListenerImplementor value) => value.OnBarcodeScannedHandler == null &&
                                                                       value.OnSessionUpdatedHandler == null;
  }
}
