/*
 * Represents a Java sound object created from an asset name, as a kind of Sound. All members share
 * one static peer-member table that binds the Java class to this managed type. The public
 * constructor converts the name to a Java string, creates the Java object and attaches it, then
 * releases the string reference. The internal constructor wraps a Java object that already exists
 * instead.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;

namespace Evsanix.DataCapture.Core.Common.Feedback {
    [Register ("com/evsanix/datacapture/core/common/feedback/AssetSound", DoNotGenerateAcw=true)]
    public sealed class AssetSound : global::Evsanix.DataCapture.Core.Common.Feedback.Sound {

        /// <summary>
        /// Holds the JNI class binding and method lookups that every member below reuses.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/feedback/AssetSound", typeof (AssetSound));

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
        /// Wraps a Java reference that already exists; transfer tells the base whether this wrapper
        /// takes over releasing it.
        /// </summary>
        internal AssetSound (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.feedback']/class[@name='AssetSound']"
        [Register (".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe AssetSound (string? assetName)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java object is already attached to this wrapper.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_assetName = JNIEnv.NewString (assetName);
            try {
                const string __id = "(Ljava/lang/String;)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_assetName);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                // The handle must be set before FinishCreateInstance, because that call receives
                // this wrapper and needs its Java object; TransferLocalRef hands the new local
                // reference to the wrapper.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Runs even if construction throws, so the Java string's local reference is always
                // released.
                JNIEnv.DeleteLocalRef (native_assetName);
            }
        }
    }
}
