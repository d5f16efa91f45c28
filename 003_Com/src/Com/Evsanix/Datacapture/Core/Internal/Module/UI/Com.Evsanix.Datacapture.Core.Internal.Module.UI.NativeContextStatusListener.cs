/*
 * Connects a Java listener for context status and warning changes with managed code, in both
 * directions. Managed subclasses of the abstract class receive Java's onStatusChanged and
 * onWarningsChanged calls. The lazily cached handler delegates route these calls to the static n_
 * methods, which find the managed listener and forward the converted argument. The invoker wraps a
 * listener implemented in Java. Managed calls on the invoker are sent to Java, and the warning
 * list is converted to a Java list, which is released after the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Common;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI
{
    [Register("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", DoNotGenerateAcw = true)]
    public abstract class NativeContextStatusListener : Java.Lang.Object
    {
        /// <summary>
        /// Cached JNI lookups for the listener class. The name must match the Register attribute.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", typeof(NativeContextStatusListener));

        /// <summary>
        /// Built once on first request by the matching Get...Handler and then kept, so Java can
        /// keep calling through them.
        /// </summary>
        private static Delegate cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_;
        private static Delegate cb_onWarningsChanged_Ljava_util_ArrayList_;

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a listener that already exists in Java. transfer decides who owns the reference.
        /// </summary>
        protected NativeContextStatusListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe NativeContextStatusListener() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java peer is already attached.
            if (Handle != IntPtr.Zero)
                return;

            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The handle must be set before FinishCreateInstance runs the Java constructor.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Receives the new status from Java through the handler named in Register.
        /// </summary>
        [Register("onStatusChanged", "(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)V", "GetOnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_Handler")]
        public abstract void OnStatusChanged(NativeContextStatus p0);

        /// <summary>
        /// Java passes an ArrayList, which arrives here as an IList of NativeError.
        /// </summary>
        [Register("onWarningsChanged", "(Ljava/util/ArrayList;)V", "GetOnWarningsChanged_Ljava_util_ArrayList_Handler")]
        public abstract void OnWarningsChanged(IList<NativeError> p0);

        private static Delegate GetOnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_Handler()
        {
            // The first call creates and stores the delegate; later calls return the stored one.
            if (cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_ == null)
                cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_OnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_));
            return cb_onStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_;
        }

        private static void n_OnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Finds the managed listener behind the Java this without taking the call's reference.
            var self = GetObject<NativeContextStatusListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var status = GetObject<NativeContextStatus>(native_p0, JniHandleOwnership.DoNotTransfer);
            self.OnStatusChanged(status);
        }

        private static Delegate GetOnWarningsChanged_Ljava_util_ArrayList_Handler()
        {
            if (cb_onWarningsChanged_Ljava_util_ArrayList_ == null)
                cb_onWarningsChanged_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_OnWarningsChanged_Ljava_util_ArrayList_));
            return cb_onWarningsChanged_Ljava_util_ArrayList_;
        }

        private static void n_OnWarningsChanged_Ljava_util_ArrayList_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var self = GetObject<NativeContextStatusListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Presents the incoming Java list as an IList. DoNotTransfer because the caller still
            // owns the reference.
            IList<NativeError> warnings = JavaList<NativeError>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            self.OnWarningsChanged(warnings);
        }
    }

    /// <summary>
    /// Used when a listener implemented in Java reaches managed code. Its calls go to the Java
    /// methods.
    /// </summary>
    [Register("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", DoNotGenerateAcw = true)]
    internal class NativeContextStatusListenerInvoker : NativeContextStatusListener
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/NativeContextStatusListener", typeof(NativeContextStatusListenerInvoker));

        public NativeContextStatusListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        [Register("onStatusChanged", "(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)V", "GetOnStatusChanged_Lcom_evsanix_datacapture_core_internal_sdk_common_NativeContextStatus_Handler")]
        public override unsafe void OnStatusChanged(NativeContextStatus p0)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // A null status reaches Java as a null reference.
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onStatusChanged.(Lcom/evsanix/datacapture/core/internal/sdk/common/NativeContextStatus;)V", this, args);
            }
            finally
            {
                // Keeps p0 alive until Java has returned, so its handle stays valid during the
                // call.
                GC.KeepAlive(p0);
            }
        }

        [Register("onWarningsChanged", "(Ljava/util/ArrayList;)V", "GetOnWarningsChanged_Ljava_util_ArrayList_Handler")]
        public override unsafe void OnWarningsChanged(IList<NativeError> p0)
        {
            // Converts the managed list into a new Java local reference before the try, so the
            // finally only deletes a handle that was actually created.
            IntPtr listHandle = JavaList<NativeError>.ToLocalJniHandle(p0);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(listHandle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onWarningsChanged.(Ljava/util/ArrayList;)V", this, args);
            }
            finally
            {
                // Deleting the local reference even when the Java call throws stops local
                // references from piling up in the calling thread's frame.
                JNIEnv.DeleteLocalRef(listHandle);
                GC.KeepAlive(p0);
            }
        }
    }
}
