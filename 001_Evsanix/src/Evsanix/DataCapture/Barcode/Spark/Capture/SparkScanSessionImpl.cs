/*
 * Lets managed code drive a Java session object. Each member forwards to the Java method named in
 * its id string through the shared `_members` table, which finds the method by its JNI name and
 * signature. Results are converted on the way back. A long is returned as is, and a list comes
 * back as a `JavaList` wrapper. A string is turned into a managed string by `JNIEnv.GetString`.
 * The only constructor is internal and needs an existing Java reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Lang;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Barcode.Data;

namespace Evsanix.DataCapture.Barcode.Spark.Capture
{

    // public final class SparkScanSessionImpl extends SparkScanSession {
    [global::Android.Runtime.RegisterAttribute ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSessionImpl", DoNotGenerateAcw=true)]
    public sealed class SparkScanSessionImpl : global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScanSession {
        /// <summary>
        /// Binds this type to its Java class by name; `class_ref`, `JniPeerMembers`,
        /// `ThresholdClass` and `ThresholdType` all read from this one static table.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSessionImpl", typeof (SparkScanSessionImpl));

        /// <summary>
        /// `new` hides the base class's static of the same name, so code in this type gets this
        /// class's handle, not the parent's.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Returns this type's own Java class handle, the same value as `class_ref`.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Pairs with `ThresholdClass` by reporting the managed type registered in `_members`.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// `transfer` says how the given reference is owned and is passed unchanged to the base
        /// constructor.
        /// </summary>
        internal SparkScanSessionImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        public override unsafe long FrameSequenceId {
            [global::Android.Runtime.Register ("getFrameSequenceId", "()J", "")]
            get {
                // The id joins the Java name with the signature `()J`, which means no arguments
                // and a long result. `InvokeAbstractInt64Method` calls it virtually on this
                // object.
                const string __id = "getFrameSequenceId.()J";
                return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
            }
        }

        public override unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Barcode> NewlyRecognizedBarcodes {
            [global::Android.Runtime.Register ("getNewlyRecognizedBarcodes", "()Ljava/util/List;", "")]
            get {
                const string __id = "getNewlyRecognizedBarcodes.()Ljava/util/List;";
                // `TransferLocalRef` hands the local reference from the call to the `JavaList`
                // wrapper, so the caller gets a wrapper around that reference.
                return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Barcode>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.Register ("reset", "()V", "")]
        public override unsafe void Reset ()
        {
            const string __id = "reset.()V";
            // Takes no arguments and returns nothing (`()V`), so the Java side does all the work.
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
        }

        [global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
        public unsafe string ToJson ()
        {
            const string __id = "toJson.()Ljava/lang/String;";
            // `TransferLocalRef` lets `GetString` release the local reference to the Java string
            // once it has built the managed string.
            return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

    }
}
