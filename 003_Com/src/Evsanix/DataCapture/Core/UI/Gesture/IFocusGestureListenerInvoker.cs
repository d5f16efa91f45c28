/*
 * Wraps a Java object implementing FocusGestureListener so C# code can use it as
 * IFocusGestureListener, and routes Java calls of onFocusGesture back to a managed
 * IFocusGestureListener. Construction checks the handle's Java type, then keeps a global reference
 * to the object's runtime class in class_ref. ThresholdClass returns that reference, and
 * OnFocusGesture uses it to find the Java method ID the first time it runs. Calls from Java go
 * through n_OnFocusGesture, which maps the incoming JNI handles to managed objects and forwards
 * the call, and whose delegate the handler method builds once.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Evsanix.DataCapture.Core.Common.Geometry;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture
{
    [Register ("com/evsanix/datacapture/core/ui/gesture/FocusGestureListener", DoNotGenerateAcw=true)]
    internal class IFocusGestureListenerInvoker : global::Java.Lang.Object, IFocusGestureListener
    {
        /// <summary>
        /// Keyed by the interface's JNI name; java_class_ref, used by the type check in Validate,
        /// comes from this table, unlike class_ref, which holds the object's concrete class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/FocusGestureListener", typeof (IFocusGestureListenerInvoker));

        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get {
                return class_ref;
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Global reference to the wrapped object's own class, which may be an implementing class
        /// rather than the interface itself. It is zero after Dispose.
        /// </summary>
        IntPtr class_ref;

        public static new IFocusGestureListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IFocusGestureListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Runs inside the base constructor call, before the handle is wrapped. A handle whose
            // object is not a FocusGestureListener throws InvalidCastException naming its actual
            // Java class.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.gesture.FocusGestureListener"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Zeroing the field after the delete makes a second Dispose skip it, so the same
            // global reference is not freed twice.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IFocusGestureListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that is valid only in the current JNI
            // frame. It is promoted to a global one so class_ref outlives this call, and the local
            // one is dropped at once.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate cb_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
#pragma warning disable 0169
        static Delegate GetOnFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler ()
        {
            // Creates the JNI-callable delegate wrapping n_OnFocusGesture on first request and
            // returns the same instance afterwards.
            if (cb_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == null)
                cb_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_);
            return cb_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
        }

        static void n_OnFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ (IntPtr jnienv, IntPtr native__this, IntPtr native_focusGesture, IntPtr native_point)
        {
            // DoNotTransfer: the handles stay owned by the Java caller, so the managed objects
            // found or created here take no ownership of them.
            global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture focusGesture = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (native_focusGesture, JniHandleOwnership.DoNotTransfer);
            var point = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (native_point, JniHandleOwnership.DoNotTransfer)!;
            __this.OnFocusGesture (focusGesture!, point);
        }
#pragma warning restore 0169

        IntPtr id_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
        public unsafe void OnFocusGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture focusGesture, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit point)
        {
            // The method ID is looked up on class_ref once per wrapper and cached in this instance
            // field. Its signature omits the listener because this is an instance call on Handle.
            if (id_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == IntPtr.Zero)
                id_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNIEnv.GetMethodID (class_ref, "onFocusGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGesture;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V");
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (focusGesture);
            __args [1] = new JValue (point);
            JNIEnv.CallVoidMethod (Handle, id_onFocusGesture_Lcom_evsanix_datacapture_core_ui_gesture_FocusGesture_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_, __args);
        }
    }
}
