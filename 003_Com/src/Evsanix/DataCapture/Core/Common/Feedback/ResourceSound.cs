/*
 * Represents a Java sound object created from an integer resource id, as a kind of Sound. Members
 * share one static peer-member table that binds the Java class to this type. The public
 * constructor passes the id as a plain JNI int, so unlike a string argument it leaves no reference
 * to free afterward. The internal constructor wraps an existing Java object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;

namespace Evsanix.DataCapture.Core.Common.Feedback {
    [Register ("com/evsanix/datacapture/core/common/feedback/ResourceSound", DoNotGenerateAcw=true)]
    public sealed class ResourceSound : global::Evsanix.DataCapture.Core.Common.Feedback.Sound {

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/feedback/ResourceSound", typeof (ResourceSound));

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
        /// Wraps a Java reference that already exists; transfer decides whether this wrapper
        /// releases it.
        /// </summary>
        internal ResourceSound (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.common.feedback']/class[@name='ResourceSound']"
        [Register (".ctor", "(I)V", "")]
        public unsafe ResourceSound (int resourceId)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java object is already attached, leaving it in place.
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (resourceId);
            // Creation runs in two steps: the start call yields the Java object, the handle is
            // attached, and only then does the finish call receive this wrapper.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
        }
    }
}
