/*
 * Lets a Java overlay that fills with a color be used from managed code in both directions.
 * Managed subclasses of the abstract class implement getColor, setColor and asDataCaptureOverlay.
 * Java calls reach them through the static n_ methods, whose delegates the Get...Handler methods
 * build once and cache. The invoker class works the other way: it wraps an object created in Java
 * and forwards each member to the Java implementation. Create calls the static Java factory and
 * wraps the overlay it returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI
{
    /// <summary>
    /// Binds this type to the named Java class. DoNotGenerateAcw means no Java wrapper class is
    /// emitted for it, because the named Java class already exists.
    /// </summary>
    [Register("com/evsanix/datacapture/core/internal/module/ui/NativeColorFillOverlay", DoNotGenerateAcw = true)]
    public abstract class NativeColorFillOverlay : Java.Lang.Object
    {
        /// <summary>
        /// Resolves and caches the JNI class and method IDs. The class name must match the Register
        /// attribute, since the constructor, Create and the peer-type overrides all look up members
        /// through it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/NativeColorFillOverlay", typeof(NativeColorFillOverlay));

        /// <summary>
        /// Each delegate is built on first request by its Get...Handler and then reused. Being
        /// static, each one stays reachable while Java can still call into it.
        /// </summary>
        private static Delegate cb_getColor;
        private static Delegate cb_setColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_;
        private static Delegate cb_asDataCaptureOverlay;

        /// <summary>
        /// Raw JNI handle of the Java class, read from the cached peer type.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Gives the base Java.Lang.Object this class's lookups, so its JNI calls resolve against
        /// this Java class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType let the runtime tell an instance of exactly this bound
        /// type apart from a managed subclass.
        /// </summary>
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
        /// Wraps an object that already exists in Java. transfer says whether this wrapper takes
        /// over the passed reference.
        /// </summary>
        protected NativeColorFillOverlay(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe NativeColorFillOverlay() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means a Java peer is attached, so no second Java object
            // is created.
            if (Handle != IntPtr.Zero)
                return;

            // Passing GetType() lets a managed subclass be created through its own Java class
            // rather than this one.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The wrapper must own a handle before FinishCreateInstance runs the Java constructor
            // on it.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Each accessor's Register names the handler whose delegate lets a Java call reach a
        /// subclass override.
        /// </summary>
        public abstract NativeColor Color
        {
            [Register("getColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetColorHandler")]
            get;
            [Register("setColor", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V", "GetSetColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
            set;
        }

        [Register("asDataCaptureOverlay", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;", "GetAsDataCaptureOverlayHandler")]
        public abstract NativeDataCaptureOverlay AsDataCaptureOverlay();

        /// <summary>
        /// Named by the getter's Register attribute. The delegate takes the env and this pointers
        /// and returns an object handle.
        /// </summary>
        private static Delegate GetGetColorHandler()
        {
            if (cb_getColor == null)
                cb_getColor = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetColor));
            return cb_getColor;
        }

        private static IntPtr n_GetColor(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer: the this reference belongs to the JNI call, not to the wrapper.
            var self = GetObject<NativeColorFillOverlay>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The new local reference becomes the Java method's return value.
            return JNIEnv.ToLocalJniHandle(self.Color);
        }

        private static Delegate GetSetColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler()
        {
            if (cb_setColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ == null)
                cb_setColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_));
            return cb_setColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_;
        }

        private static void n_SetColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var self = GetObject<NativeColorFillOverlay>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the argument without taking its reference, which stays with the Java caller.
            var color = GetObject<NativeColor>(native_p0, JniHandleOwnership.DoNotTransfer);
            self.Color = color;
        }

        private static Delegate GetAsDataCaptureOverlayHandler()
        {
            if (cb_asDataCaptureOverlay == null)
                cb_asDataCaptureOverlay = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_AsDataCaptureOverlay));
            return cb_asDataCaptureOverlay;
        }

        private static IntPtr n_AsDataCaptureOverlay(IntPtr jnienv, IntPtr native__this)
        {
            var self = GetObject<NativeColorFillOverlay>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.AsDataCaptureOverlay());
        }

        [Register("create", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeColorFillOverlay;", "")]
        public static unsafe NativeColorFillOverlay Create(NativeColor color)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // A null color reaches Java as a null reference.
                args[0] = new JniArgumentValue(color == null ? IntPtr.Zero : color.Handle);
                // The key is the method name and JNI signature joined by a dot.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("create.(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeColorFillOverlay;", args);
                // The wrapper takes over the returned local reference. Because this class is
                // abstract, an object with no managed peer is wrapped as
                // NativeColorFillOverlayInvoker.
                return GetObject<NativeColorFillOverlay>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps color reachable until the Java call returns, so the handle already copied
                // into args stays valid.
                GC.KeepAlive(color);
            }
        }
    }

    /// <summary>
    /// Concrete wrapper for Java objects of this type that have no managed subclass behind them.
    /// Its members call Java instead of managed code.
    /// </summary>
    [Register("com/evsanix/datacapture/core/internal/module/ui/NativeColorFillOverlay", DoNotGenerateAcw = true)]
    internal class NativeColorFillOverlayInvoker : NativeColorFillOverlay
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/NativeColorFillOverlay", typeof(NativeColorFillOverlayInvoker));

        public NativeColorFillOverlayInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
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

        public override unsafe NativeColor Color
        {
            [Register("getColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetColorHandler")]
            get
            {
                // Abstract invocation dispatches virtually, so the Java object's own getColor
                // runs.
                JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("getColor.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", this, null);
                return GetObject<NativeColor>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setColor", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V", "GetSetColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setColor.(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V", this, args);
                }
                finally
                {
                    GC.KeepAlive(value);
                }
            }
        }

        [Register("asDataCaptureOverlay", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;", "GetAsDataCaptureOverlayHandler")]
        public override unsafe NativeDataCaptureOverlay AsDataCaptureOverlay()
        {
            // Takes over the returned local reference and wraps it as NativeDataCaptureOverlay.
            JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("asDataCaptureOverlay.()Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;", this, null);
            return GetObject<NativeDataCaptureOverlay>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }
}
