/*
 * Wraps a Java object of the session class itself and forwards the same three members as the Impl:
 * frame id, newly recognized barcodes and reset. Unlike the Impl, each Register attribute names a
 * handler connector, its constructor is public, and it has no `ToJson`, `class_ref` or
 * `ThresholdClass`. Calls resolve by name and signature, so the target is whatever Java subclass
 * the handle refers to.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using JNIEnv = Android.Runtime.JNIEnv;
using Java.Lang;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Spark.Capture
{
    [global::Android.Runtime.RegisterAttribute ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", DoNotGenerateAcw=true)]
    internal class SparkScanSessionInvoker : global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScanSession {
        /// <summary>
        /// Keyed to the session class name, not the Impl name, so method lookups resolve against
        /// the session class's declarations.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", typeof (SparkScanSessionInvoker));

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports the managed type registered in `_members` for this wrapper.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Public, so a wrapper can be built from any raw handle; `transfer` is passed on unchanged
        /// to decide ownership.
        /// </summary>
        public SparkScanSessionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        public override unsafe long FrameSequenceId {
            // The third argument names the connector method tied to `getFrameSequenceId`.
            [global::Android.Runtime.Register ("getFrameSequenceId", "()J", "GetGetFrameSequenceIdHandler")]
            get {
                const string __id = "getFrameSequenceId.()J";
                return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
            }
        }

        public override unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Barcode> NewlyRecognizedBarcodes {
            [global::Android.Runtime.Register ("getNewlyRecognizedBarcodes", "()Ljava/util/List;", "GetGetNewlyRecognizedBarcodesHandler")]
            get {
                const string __id = "getNewlyRecognizedBarcodes.()Ljava/util/List;";
                // The list wrapper takes over the local reference returned by the call.
                return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Barcode>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.Register ("reset", "()V", "GetResetHandler")]
        public override unsafe void Reset ()
        {
            const string __id = "reset.()V";
            // Calls `reset` virtually, so the Java object's own override runs.
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
        }
    }
}
