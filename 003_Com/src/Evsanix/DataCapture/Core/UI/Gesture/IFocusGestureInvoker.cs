/*
 * Wraps a Java object that implements the FocusGesture interface so managed code can use it
 * through IFocusGesture, and lets Java call into managed implementations of the same interface.
 * The constructor checks the handle's Java type, then keeps a global reference to that object's
 * class. Each managed member looks up its JNI method ID against that class on first use, caches it
 * in an instance field, and invokes the Java method on Handle. The static n_ methods run the other
 * way: Java reaches them through delegates that the Get…Handler methods build and cache, and each
 * one finds the managed peer for the native pointer and forwards the call. Dispose releases the
 * class reference before the base object is torn down.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591
#nullable restore

namespace Evsanix.DataCapture.Core.UI.Gesture {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/gesture/FocusGesture", DoNotGenerateAcw=true)]
	internal class IFocusGestureInvoker : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture {
		/// <summary>
		/// Static peer-member table keyed by the JNI type name and shared by all instances. Both
		/// java_class_ref and JniPeerMembers read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/FocusGesture", typeof (IFocusGestureInvoker));

		/// <summary>
		/// Global reference to the runtime class of this particular object, which may be a subclass
		/// of the interface's implementer. It is the target of every GetMethodID lookup, and it is
		/// zero after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Class handle of the interface itself. Here only Validate uses it, for instance-of
		/// checks.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the object's own class rather than the interface class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed wrapper for handle. transfer says whether the caller's JNI reference
		/// is handed over or left with the caller.
		/// </summary>
		public static new global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (handle, transfer);
		}

		/// <summary>
		/// This runs inside the base(...) argument, so the check happens before any base
		/// construction. If the Java object does not implement the interface, it throws
		/// InvalidCastException with the object's real class name, so no wrapper is built around an
		/// incompatible object.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.gesture.FocusGesture"));
			return handle;
		}

		/// <summary>
		/// The global reference is deleted only when non-zero and then cleared, so a second Dispose
		/// does not delete it again. base.Dispose runs last.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IFocusGestureInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global reference so later calls can use it, and the local
			// reference is then deleted so it does not occupy the local reference table.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			 global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls. It is null until the handler getter first
		/// runs and is reused afterwards.
		/// </summary>
		static Delegate? cb_getShowUIIndicator;
#pragma warning disable 0169
		static Delegate GetGetShowUIIndicatorHandler ()
		{
			if (cb_getShowUIIndicator == null)
				cb_getShowUIIndicator = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetShowUIIndicator);
			return cb_getShowUIIndicator;
		}

		/// <summary>
		/// Java calls this with its own reference to the object, so DoNotTransfer leaves ownership
		/// with the JNI caller. The ! asserts that a managed peer is found.
		/// </summary>
		static bool n_GetShowUIIndicator (IntPtr jnienv, IntPtr native__this)
		{
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.ShowUIIndicator;
		}
#pragma warning restore 0169

		static Delegate? cb_setShowUIIndicator_Z;
#pragma warning disable 0169
		static Delegate GetSetShowUIIndicator_ZHandler ()
		{
			if (cb_setShowUIIndicator_Z == null)
				cb_setShowUIIndicator_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetShowUIIndicator_Z);
			return cb_setShowUIIndicator_Z;
		}

		/// <summary>
		/// Setter counterpart: the Java boolean arrives already marshalled as value and is assigned
		/// to the managed property.
		/// </summary>
		static void n_SetShowUIIndicator_Z (IntPtr jnienv, IntPtr native__this, bool value)
		{
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.ShowUIIndicator = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method-ID caches, where zero means the ID has not been looked up yet.
		/// Because the lookup uses class_ref, each ID belongs to this object's class.
		/// </summary>
		IntPtr id_getShowUIIndicator;
		IntPtr id_setShowUIIndicator_Z;
		/// <summary>
		/// The JNI signatures are "()Z" (no arguments, returns boolean) for the getter and "(Z)V"
		/// (one boolean, returns void) for the setter.
		/// </summary>
		public unsafe bool ShowUIIndicator {
			get {
				if (id_getShowUIIndicator == IntPtr.Zero)
					id_getShowUIIndicator = JNIEnv.GetMethodID (class_ref, "getShowUIIndicator", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_getShowUIIndicator);
			}
			set {
				if (id_setShowUIIndicator_Z == IntPtr.Zero)
					id_setShowUIIndicator_Z = JNIEnv.GetMethodID (class_ref, "setShowUIIndicator", "(Z)V");
				// One stack-allocated JValue holds the single argument. It lives only for the
				// duration of this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setShowUIIndicator_Z, __args);
			}
		}

		static Delegate? cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
#pragma warning disable 0169
		static Delegate GetAddListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_Handler ()
		{
			if (cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ == null)
				cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_);
			return cb_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
		}

		static void n_AddListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// A zero native_listener gives a null listener, which is forwarded unchanged to the
			// managed AddListener.
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener? listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener> (native_listener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddListener (listener);
		}
#pragma warning restore 0169

		IntPtr id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
		public unsafe void AddListener (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener? listener)
		{
			if (id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ == IntPtr.Zero)
				id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ = JNIEnv.GetMethodID (class_ref, "addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V");
			JValue* __args = stackalloc JValue [1];
			// A null listener is sent as a null Java reference (IntPtr.Zero). Otherwise the cast
			// to Java.Lang.Object requires a Java-backed listener and throws InvalidCastException
			// for a purely managed object.
			__args [0] = new JValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			JNIEnv.CallVoidMethod (Handle, id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_, __args);
		}

		static Delegate? cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
#pragma warning disable 0169
		static Delegate GetRemoveListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_Handler ()
		{
			if (cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ == null)
				cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_);
			return cb_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
		}

		static void n_RemoveListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Same resolution as in the add path: the reference stays owned by Java, and a zero
			// pointer becomes null.
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener? listener = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener> (native_listener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.RemoveListener (listener);
		}
#pragma warning restore 0169

		IntPtr id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
		/// <summary>
		/// Mirrors AddListener, including the null-to-IntPtr.Zero conversion and the
		/// Java.Lang.Object cast, but looks up and calls "removeListener".
		/// </summary>
		public unsafe void RemoveListener (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener? listener)
		{
			if (id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ == IntPtr.Zero)
				id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ = JNIEnv.GetMethodID (class_ref, "removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			JNIEnv.CallVoidMethod (Handle, id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_, __args);
		}

		static Delegate? cb_toJson;
#pragma warning disable 0169
		static Delegate GetToJsonHandler ()
		{
			if (cb_toJson == null)
				cb_toJson = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToJson);
			return cb_toJson;
		}

		static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
		{
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The managed string is converted into a new Java string, and that handle is returned
			// to the Java caller.
			return JNIEnv.NewString (__this.ToJson ());
		}
#pragma warning restore 0169

		IntPtr id_toJson;
		public unsafe string ToJson ()
		{
			if (id_toJson == IntPtr.Zero)
				id_toJson = JNIEnv.GetMethodID (class_ref, "toJson", "()Ljava/lang/String;");
			// CallObjectMethod returns a local reference to the Java string. TransferLocalRef
			// hands that reference to GetString so it is released after the text is copied out.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_toJson), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
#pragma warning disable 0169
		static Delegate GetTriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler ()
		{
			if (cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == null)
				cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_TriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_);
			return cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
		}

		static void n_TriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ (IntPtr jnienv, IntPtr native__this, IntPtr native_point)
		{
			global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The point is resolved without taking ownership. A zero native_point reaches the
			// managed TriggerFocus as null.
			global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit? point = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (native_point, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.TriggerFocus (point);
		}
#pragma warning restore 0169

		IntPtr id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
		/// <summary>
		/// Passes the point's Java handle, or a null reference when point is null. The signature
		/// "(L…PointWithUnit;)V" means one object argument of that class and no return value.
		/// </summary>
		public unsafe void TriggerFocus (global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit? point)
		{
			if (id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == IntPtr.Zero)
				id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNIEnv.GetMethodID (class_ref, "triggerFocus", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V");
			JValue* __args = stackalloc JValue [1];
			// The cast to Java.Lang.Object assumes the point wraps a Java object. Any other
			// implementation would throw InvalidCastException here.
			__args [0] = new JValue (point == null ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
			JNIEnv.CallVoidMethod (Handle, id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_, __args);
		}

	}
}
