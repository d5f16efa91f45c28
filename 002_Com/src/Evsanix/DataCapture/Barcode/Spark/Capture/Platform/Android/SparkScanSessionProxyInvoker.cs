/*
 * Concrete peer used when a Java SparkScanSession has to be wrapped as the abstract
 * SparkScanSessionProxy. Each override calls the Java method of the same name virtually through
 * _members, converting the result where needed.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Spark.Capture.Platform.Android
{
    [global::Android.Runtime.RegisterAttribute ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", DoNotGenerateAcw=true)]
    internal class SparkScanSessionProxyInvoker : global::Evsanix.DataCapture.Barcode.Spark.Capture.Platform.Android.SparkScanSessionProxy {
        public SparkScanSessionProxyInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {
        }
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        public override unsafe long FrameSequenceId {
            [global::Android.Runtime.RegisterAttribute ("getFrameSequenceId", "()J", "GetGetFrameSequenceIdHandler")]
            get {
                        // Reads the Java long returned by getFrameSequenceId through virtual
                        // dispatch, with no arguments.
                        long __ret = _members.InstanceMethods.InvokeAbstractInt64Method ("getFrameSequenceId.()J", this, null);
                        return __ret;
            }
        }

        public override unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.BarcodeProxy> NewlyRecognizedBarcodesProxy {
            [global::Android.Runtime.RegisterAttribute ("getNewlyRecognizedBarcodes", "()Ljava/util/List;", "GetGetNewlyRecognizedBarcodesProxyHandler")]
            get {
                        // Gets the Java List from getNewlyRecognizedBarcodes and exposes it as an
                        // IList of BarcodeProxy; the local reference passes to that wrapper.
                        return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.BarcodeProxy>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod ("getNewlyRecognizedBarcodes.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute ("reset", "()V", "GetResetHandler")]
        public override unsafe void Reset () {
            // Forwards reset() to the Java session; the effect on session state happens on the
            // Java side.
            _members.InstanceMethods.InvokeAbstractVoidMethod ("reset.()V", this, null);
        }
        /// <summary>
        /// Member table keyed by the Java SparkScanSession class name, registered against this
        /// invoker type.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", typeof (SparkScanSessionProxyInvoker));
    }
}
