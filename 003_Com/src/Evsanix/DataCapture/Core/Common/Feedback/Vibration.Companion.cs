/*
 * Wraps the Java companion object of Vibration and exposes its default-vibration factory. It is
 * internal and uses its own static peer-member table, separate from Vibration's. The constructor
 * accepts a marker argument that may be null and passes its handle to the Java constructor.
 * DefaultVibration calls the Java method on this class without virtual lookup and wraps the
 * returned Java object as a Vibration. The public Vibration.DefaultVibration property does not use
 * this class; it calls a static Java method of the same name on the Vibration class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;

namespace Evsanix.DataCapture.Core.Common.Feedback {
    public sealed partial class Vibration {
        [Register ("com/evsanix/datacapture/core/common/feedback/Vibration$Companion", DoNotGenerateAcw=true)]
        internal sealed class Companion : global::Java.Lang.Object {

            static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/feedback/Vibration$Companion", typeof (Companion));

            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java companion reference; transfer decides who releases it.
            /// </summary>
            internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.feedback']/class[@name='Vibration.Companion']"
            [Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
            public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker)
                : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Skips creation when this wrapper already has a Java object.
                if (Handle != IntPtr.Zero)
                    return;

                const string __id = "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null marker is sent as a null JNI reference; otherwise the marker's own
                    // handle is passed.
                    __args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
                    var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
                    // The handle is attached before the finish call, which needs this wrapper to
                    // point at the new Java object.
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
                } finally {
                    // Keeps the marker reachable until the JNI calls above finish, so its handle
                    // stays valid while it is in use.
                    GC.KeepAlive (_constructor_marker);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.common.feedback']/class[@name='Vibration.Companion']/method[@name='defaultVibration' and count(parameter)=0]"
            [Register ("defaultVibration", "()Lcom/evsanix/datacapture/core/common/feedback/Vibration;", "")]
            public unsafe global::Evsanix.DataCapture.Core.Common.Feedback.Vibration DefaultVibration ()
            {
                const string __id = "defaultVibration.()Lcom/evsanix/datacapture/core/common/feedback/Vibration;";
                // Invokes this class's implementation directly, without virtual lookup.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // TransferLocalRef lets the returned wrapper take over the local reference, so it
                // is not freed here.
                return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Feedback.Vibration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
