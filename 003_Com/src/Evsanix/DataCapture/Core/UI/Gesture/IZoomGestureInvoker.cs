/*
 * Wraps a Java ZoomGesture object so C# code can use it as IZoomGesture, and lets Java calls on
 * ZoomGesture reach a managed IZoomGesture. Five operations are bridged in both directions: adding
 * and removing a ZoomGestureListener, producing a JSON string, and triggering zoom in or zoom out.
 * Each pairs an instance method, which caches its Java method ID against class_ref and then calls
 * through JNI, with a static n_ callback whose delegate a handler builds once. Construction
 * validates the handle and stores the global class reference that Dispose frees.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture
{
    [Register ("com/evsanix/datacapture/core/ui/gesture/ZoomGesture", DoNotGenerateAcw=true)]
    internal class IZoomGestureInvoker : global::Java.Lang.Object, IZoomGesture
    {
        /// <summary>
        /// java_class_ref comes from this table and names the ZoomGesture interface; Validate tests
        /// handles against it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/ZoomGesture", typeof (IZoomGestureInvoker));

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
        /// Global reference to the runtime class of the wrapped object. ThresholdClass returns it,
        /// and every method ID lookup below runs against it. It is zero after Dispose.
        /// </summary>
        IntPtr class_ref;

        public static new IZoomGesture GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IZoomGesture> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Evaluated as the base constructor's argument, so an object that is not a ZoomGesture
            // is rejected with InvalidCastException before the wrapper takes the handle.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.gesture.ZoomGesture"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Zeroing the field after deleting the reference keeps a repeated Dispose from freeing
            // the same global reference again.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IZoomGestureInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // The local class reference from GetObjectClass dies with the current JNI frame, so a
            // global copy is kept and the local one is released straight away.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
#pragma warning disable 0169
        static Delegate GetAddListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_Handler ()
        {
            // Builds the delegate for Java calls of addListener from n_AddListener on first
            // request, then reuses it. The handler methods below follow the same pattern for their
            // own callbacks.
            if (cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ == null)
                cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_);
            return cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
        }

        static void n_AddListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            // Looks up or wraps the Java receiver and listener without taking ownership of their
            // handles, which remain the caller's. A Java null listener arrives as a managed null
            // and is passed on as is.
            global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener> (native_listener, JniHandleOwnership.DoNotTransfer);
            __this.AddListener (listener!);
        }
#pragma warning restore 0169

        IntPtr id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
        public unsafe void AddListener (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener listener)
        {
            // Method IDs are resolved on first use and kept per wrapper instance. The JNI name and
            // signature must match the Java method exactly or GetMethodID fails.
            if (id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ == IntPtr.Zero)
                id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ = JNIEnv.GetMethodID (class_ref, "addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V");
            JValue* __args = stackalloc JValue [1];
            // One argument slot for the listener; the Java method returns nothing, so
            // CallVoidMethod is used.
            __args [0] = new JValue (listener);
            JNIEnv.CallVoidMethod (Handle, id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_, __args);
        }

        static Delegate cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
#pragma warning disable 0169
        static Delegate GetRemoveListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_Handler ()
        {
            if (cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ == null)
                cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_);
            return cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
        }

        static void n_RemoveListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            // Same handle mapping as n_AddListener, then the call is forwarded to the managed
            // RemoveListener.
            global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener> (native_listener, JniHandleOwnership.DoNotTransfer);
            __this.RemoveListener (listener!);
        }
#pragma warning restore 0169

        IntPtr id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
        public unsafe void RemoveListener (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener listener)
        {
            // Same first-use lookup as AddListener, under the removeListener name, with the ID
            // cached in its own field.
            if (id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ == IntPtr.Zero)
                id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ = JNIEnv.GetMethodID (class_ref, "removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (listener);
            JNIEnv.CallVoidMethod (Handle, id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_, __args);
        }

        static Delegate cb_toJson;
#pragma warning disable 0169
        static Delegate GetToJsonHandler ()
        {
            if (cb_toJson == null)
                cb_toJson = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToJson);
            return cb_toJson;
        }

        static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
        {
            global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed result is turned into a new Java string, and that handle is what the
            // Java caller receives as the return value.
            return JNIEnv.NewString (__this.ToJson ());
        }
#pragma warning restore 0169

        IntPtr id_toJson;
        public unsafe string ToJson ()
        {
            if (id_toJson == IntPtr.Zero)
                id_toJson = JNIEnv.GetMethodID (class_ref, "toJson", "()Ljava/lang/String;");
            // CallObjectMethod returns a local reference to the Java string. TransferLocalRef lets
            // GetString convert it and release that reference, so repeated ToJson calls do not
            // accumulate local references.
            return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toJson), JniHandleOwnership.TransferLocalRef)!;
        }

        static Delegate cb_triggerZoomIn;
#pragma warning disable 0169
        static Delegate GetTriggerZoomInHandler ()
        {
            if (cb_triggerZoomIn == null)
                cb_triggerZoomIn = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TriggerZoomIn);
            return cb_triggerZoomIn;
        }

        static void n_TriggerZoomIn (IntPtr jnienv, IntPtr native__this)
        {
            // There are no arguments beyond the receiver, so the call passes straight to the
            // managed TriggerZoomIn.
            global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.TriggerZoomIn ();
        }
#pragma warning restore 0169

        IntPtr id_triggerZoomIn;
        public unsafe void TriggerZoomIn ()
        {
            if (id_triggerZoomIn == IntPtr.Zero)
                id_triggerZoomIn = JNIEnv.GetMethodID (class_ref, "triggerZoomIn", "()V");
            // Uses the CallVoidMethod overload that takes no argument block, matching the ()V
            // signature.
            JNIEnv.CallVoidMethod (Handle, id_triggerZoomIn);
        }

        static Delegate cb_triggerZoomOut;
#pragma warning disable 0169
        static Delegate GetTriggerZoomOutHandler ()
        {
            if (cb_triggerZoomOut == null)
                cb_triggerZoomOut = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TriggerZoomOut);
            return cb_triggerZoomOut;
        }

        static void n_TriggerZoomOut (IntPtr jnienv, IntPtr native__this)
        {
            // Mirrors n_TriggerZoomIn, forwarding to the managed TriggerZoomOut.
            global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.TriggerZoomOut ();
        }
#pragma warning restore 0169

        IntPtr id_triggerZoomOut;
        public unsafe void TriggerZoomOut ()
        {
            // Resolved once, like triggerZoomIn, but cached under its own field.
            if (id_triggerZoomOut == IntPtr.Zero)
                id_triggerZoomOut = JNIEnv.GetMethodID (class_ref, "triggerZoomOut", "()V");
            JNIEnv.CallVoidMethod (Handle, id_triggerZoomOut);
        }
    }
}
