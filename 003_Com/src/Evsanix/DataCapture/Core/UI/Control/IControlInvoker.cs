/*
 * Lets managed code use a Java object that implements
 * com/evsanix/datacapture/core/ui/control/Control through JNI, and lets Java call back into a
 * managed IControl. Each interface member has two halves. One is an instance method that looks up
 * a method ID against class_ref on first use, caches it and calls the Java method. The other is a
 * lazily created static delegate whose n_ function finds the managed peer and forwards the call.
 * The constructor checks the handle's type and keeps a global reference to its runtime class, and
 * Dispose releases it, so outgoing calls only work between those two points.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using Java.Interop;
using Java.Lang;
using Object = Java.Lang.Object;

using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Source;
using Evsanix.DataCapture.Core.UI;
using Evsanix.DataCapture.Core.UI.Gesture;

namespace Evsanix.DataCapture.Core.UI.Control {

	/// <summary>
	/// Register maps this type to the Java interface name; DoNotGenerateAcw=true means no Android
	/// callable wrapper Java class is produced for it, since it only wraps existing Java objects.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/control/Control", DoNotGenerateAcw=true)]
	internal class IControlInvoker : Java.Lang.Object, IControl {

		/// <summary>
		/// Class reference for the declared Java interface, taken from _members, which is what
		/// Validate tests handles against.
		/// </summary>
		static nint java_class_ref => _members.JniPeerType.PeerReference.Handle;

		/// <summary>
		/// Global reference to the wrapped object's actual runtime class (possibly a concrete
		/// implementer, not the interface), used for every GetMethodID call; zero once disposed.
		/// </summary>
		IntPtr class_ref;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the runtime class held in class_ref rather than the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed wrapper for a Java handle; transfer says whether the caller's JNI
		/// reference is taken over or left with the caller.
		/// </summary>
		public static new IControl GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IControl> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor initializer, before the base constructor stores the handle,
		/// so no wrapper is created around an object that is not a Control.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// For example, a handle to a plain java.lang.String fails here and the message names
			// its Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ($"Unable to convert instance of type '{JNIEnv.GetClassNameFromInstance (handle)}' to type 'com.evsanix.datacapture.core.ui.control.Control'.");
			return handle;
		}

		/// <summary>
		/// Releases the global class reference before the base dispose releases the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The check plus zeroing below make a second Dispose skip the delete instead of
			// freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IControlInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame, so it is promoted to a global one that lives as long as this wrapper and then
			// the local one is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// One delegate shared by all instances; null until the handler getter is first asked for
		/// it.
		/// </summary>
		static Delegate cb__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first request and returns the same one afterwards; there is no
		/// lock, so concurrent first calls may each create one.
		/// </summary>
		static Delegate Get_onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_Handler ()
		{
			if (cb__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_ == null)
				cb__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_);
			return cb__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_;
		}

		/// <summary>
		/// Entry point when Java calls the method on a managed implementation; every argument
		/// arrives as a raw JNI reference.
		/// </summary>
		static void n__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dataCaptureContext)
		{
			// DoNotTransfer is used because the references belong to the calling JNI frame; the !
			// asserts the receiver exists, while the argument may come back null.
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var dataCaptureContext = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Capture.DataCaptureContext> (native_dataCaptureContext, JniHandleOwnership.DoNotTransfer);
			__this._onDataCaptureContextChanged (dataCaptureContext);
		}
#pragma warning restore 0169

		IntPtr id__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_;
		public unsafe void _onDataCaptureContextChanged (DataCaptureContext? dataCaptureContext)
		{
			// A zero ID means not yet looked up; the signature string must match the Java method
			// exactly or the lookup fails. The ID is cached per instance, not statically.
			if (id__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_ == IntPtr.Zero)
				id__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_ = JNIEnv.GetMethodID (class_ref, "_onDataCaptureContextChanged", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V");
			// A single JValue on the stack holds the one argument for the duration of the call.
			JValue* __args = stackalloc JValue [1];
			// A null argument is passed as a Java null; otherwise the object is cast to
			// Java.Lang.Object to read its handle, so a managed object that is not a Java peer
			// throws InvalidCastException here.
			__args [0] = new JValue (dataCaptureContext == null ? IntPtr.Zero : ((global::Java.Lang.Object) dataCaptureContext).Handle);
			// Dispatched virtually on the wrapped object, so the implementing class's override
			// runs.
			JNIEnv.CallVoidMethod (this.Handle, id__onDataCaptureContextChanged_Lcom_evsanix_datacapture_core_capture_DataCaptureContext_, __args);
		}

		static Delegate cb__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_;
#pragma warning disable 0169
		static Delegate Get_onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_Handler ()
		{
			if (cb__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_ == null)
				cb__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_);
			return cb__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_;
		}

		/// <summary>
		/// Same forwarding as the context callback, with the argument resolved as a
		/// DataCaptureView.
		/// </summary>
		static void n__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dataCaptureView)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var dataCaptureView = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.DataCaptureView> (native_dataCaptureView, JniHandleOwnership.DoNotTransfer);
			__this._onDataCaptureViewChanged (dataCaptureView);
		}
#pragma warning restore 0169

		IntPtr id__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_;
		/// <summary>
		/// Same lookup, cache and call sequence as _onDataCaptureContextChanged, against the
		/// DataCaptureView signature.
		/// </summary>
		public unsafe void _onDataCaptureViewChanged (global::Evsanix.DataCapture.Core.UI.DataCaptureView? dataCaptureView)
		{
			if (id__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_ == IntPtr.Zero)
				id__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_ = JNIEnv.GetMethodID (class_ref, "_onDataCaptureViewChanged", "(Lcom/evsanix/datacapture/core/ui/DataCaptureView;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (dataCaptureView == null ? IntPtr.Zero : ((global::Java.Lang.Object) dataCaptureView).Handle);
			JNIEnv.CallVoidMethod (this.Handle, id__onDataCaptureViewChanged_Lcom_evsanix_datacapture_core_ui_DataCaptureView_, __args);
		}

		static Delegate cb__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_;
#pragma warning disable 0169
		static Delegate Get_onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Handler ()
		{
			if (cb__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_ == null)
				cb__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_);
			return cb__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_;
		}

		static void n__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_ (IntPtr jnienv, IntPtr native__this, IntPtr native_frameSource)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument is resolved through the IFrameSource interface type, so the runtime
			// supplies an invoker if no managed peer exists yet.
			var frameSource = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.Source.IFrameSource> (native_frameSource, JniHandleOwnership.DoNotTransfer);
			__this._onFrameSourceChanged (frameSource);
		}
#pragma warning restore 0169

		IntPtr id__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_;
		/// <summary>
		/// Passes the frame source's Java handle, or Java null, to the Java method with the
		/// FrameSource signature.
		/// </summary>
		public unsafe void _onFrameSourceChanged (global::Evsanix.DataCapture.Core.Source.IFrameSource? frameSource)
		{
			if (id__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_ == IntPtr.Zero)
				id__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_ = JNIEnv.GetMethodID (class_ref, "_onFrameSourceChanged", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (frameSource == null ? IntPtr.Zero : ((global::Java.Lang.Object) frameSource).Handle);
			JNIEnv.CallVoidMethod (this.Handle, id__onFrameSourceChanged_Lcom_evsanix_datacapture_core_source_FrameSource_, __args);
		}

		static Delegate cb__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_;
#pragma warning disable 0169
		static Delegate Get_onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_Handler ()
		{
			if (cb__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_ == null)
				cb__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_);
			return cb__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_;
		}

		static void n__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_zoomGesture)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Resolved through the IZoomGesture interface type, like the frame source argument.
			var zoomGesture = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture> (native_zoomGesture, JniHandleOwnership.DoNotTransfer);
			__this._onZoomGestureChanged (zoomGesture);
		}
#pragma warning restore 0169

		IntPtr id__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_;
		/// <summary>
		/// Same call sequence with the ZoomGesture signature.
		/// </summary>
		public unsafe void _onZoomGestureChanged (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture? zoomGesture)
		{
			if (id__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_ == IntPtr.Zero)
				id__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_ = JNIEnv.GetMethodID (class_ref, "_onZoomGestureChanged", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (zoomGesture == null ? IntPtr.Zero : ((global::Java.Lang.Object) zoomGesture).Handle);
			JNIEnv.CallVoidMethod (this.Handle, id__onZoomGestureChanged_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGesture_, __args);
		}

		static Delegate cb__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_;
#pragma warning disable 0169
		static Delegate Get_removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_Handler ()
		{
			if (cb__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_ == null)
				cb__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_);
			return cb__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_;
		}

		static void n__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_ (IntPtr jnienv, IntPtr native__this, IntPtr native_control)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The child control is resolved as IControl, so a Java implementer without a managed
			// peer is wrapped by this class.
			var control = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (native_control, JniHandleOwnership.DoNotTransfer);
			__this._removeChildControl (control);
		}
#pragma warning restore 0169

		IntPtr id__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_;
		/// <summary>
		/// The parameter is non-nullable in its declared type, yet a null still reaches Java as a
		/// null reference through the check below.
		/// </summary>
		public unsafe void _removeChildControl (IControl control)
		{
			if (id__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_ == IntPtr.Zero)
				id__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_ = JNIEnv.GetMethodID (class_ref, "_removeChildControl", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (control == null ? IntPtr.Zero : ((global::Java.Lang.Object) control).Handle);
			JNIEnv.CallVoidMethod (this.Handle, id__removeChildControl_Lcom_evsanix_datacapture_core_ui_control_Control_, __args);
		}

		/// <summary>
		/// Second _removeChildControl overload; Java tells the two apart only by JNI signature
		/// (Control versus java.lang.Class), so each keeps its own delegate and method ID field.
		/// </summary>
		static Delegate cb__removeChildControl_Ljava_lang_Class_;
#pragma warning disable 0169
		static Delegate Get_removeChildControl_Ljava_lang_Class_Handler ()
		{
			if (cb__removeChildControl_Ljava_lang_Class_ == null)
				cb__removeChildControl_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__removeChildControl_Ljava_lang_Class_);
			return cb__removeChildControl_Ljava_lang_Class_;
		}

		static void n__removeChildControl_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_type)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument is a Java Class object, wrapped as Java.Lang.Class rather than as a
			// control.
			var type = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_type, JniHandleOwnership.DoNotTransfer);
			__this._removeChildControl (type);
		}
#pragma warning restore 0169

		IntPtr id__removeChildControl_Ljava_lang_Class_;
		/// <summary>
		/// Looks up the Class-taking overload by its "(Ljava/lang/Class;)V" signature, which keeps
		/// it apart from the Control overload.
		/// </summary>
		public unsafe void _removeChildControl (Java.Lang.Class? type)
		{
			if (id__removeChildControl_Ljava_lang_Class_ == IntPtr.Zero)
				id__removeChildControl_Ljava_lang_Class_ = JNIEnv.GetMethodID (class_ref, "_removeChildControl", "(Ljava/lang/Class;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (type == null ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
			JNIEnv.CallVoidMethod (this.Handle, id__removeChildControl_Ljava_lang_Class_, __args);
		}

		static Delegate cb_get_childControls;
#pragma warning disable 0169
		static Delegate GetGet_childControlsHandler ()
		{
			// _JniMarshal_PP_L matches an argument-less callback that returns an object reference.
			if (cb_get_childControls == null)
				cb_get_childControls = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Get_childControls);
			return cb_get_childControls;
		}

		static IntPtr n_Get_childControls (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed list into a Java list and returns a local reference that JNI
			// frees when the native method returns to Java.
			return JavaList<Evsanix.DataCapture.Core.UI.Control.IControl>.ToLocalJniHandle (__this.Get_childControls ());
		}
#pragma warning restore 0169

		IntPtr id_get_childControls;
		public unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.UI.Control.IControl>? Get_childControls ()
		{
			if (id_get_childControls == IntPtr.Zero)
				id_get_childControls = JNIEnv.GetMethodID (class_ref, "get_childControls", "()Ljava/util/List;");
			// TransferLocalRef hands the local reference from CallObjectMethod to the list
			// wrapper, so no separate delete is needed; a Java null yields null.
			return JavaList<Evsanix.DataCapture.Core.UI.Control.IControl>.FromJniHandle (JNIEnv.CallObjectMethod  (this.Handle, id_get_childControls), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_get_isControlGroup;
#pragma warning disable 0169
		static Delegate GetGet_isControlGroupHandler ()
		{
			// _JniMarshal_PP_Z matches an argument-less callback that returns a JNI boolean.
			if (cb_get_isControlGroup == null)
				cb_get_isControlGroup = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Get_isControlGroup);
			return cb_get_isControlGroup;
		}

		static bool n_Get_isControlGroup (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Get_isControlGroup ();
		}
#pragma warning restore 0169

		IntPtr id_get_isControlGroup;
		public unsafe bool Get_isControlGroup ()
		{
			if (id_get_isControlGroup == IntPtr.Zero)
				id_get_isControlGroup = JNIEnv.GetMethodID (class_ref, "get_isControlGroup", "()Z");
			// Returns the Java boolean directly, with no object wrapping.
			return JNIEnv.CallBooleanMethod  (this.Handle, id_get_isControlGroup);
		}

		static Delegate cb_get_view;
#pragma warning disable 0169
		static Delegate GetGet_viewHandler ()
		{
			if (cb_get_view == null)
				cb_get_view = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Get_view);
			return cb_get_view;
		}

		static IntPtr n_Get_view (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Evsanix.DataCapture.Core.UI.Control.IControl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local reference to the managed implementation's View for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Get_view ());
		}
#pragma warning restore 0169

		IntPtr id_get_view;
		public unsafe Android.Views.View Get_view ()
		{
			if (id_get_view == IntPtr.Zero)
				id_get_view = JNIEnv.GetMethodID (class_ref, "get_view", "()Landroid/view/View;");
			// The wrapper takes ownership of the returned local reference; the ! only affects
			// nullability analysis, so a Java null comes back as null.
			return Java.Lang.Object.GetObject<Android.Views.View> (JNIEnv.CallObjectMethod (this.Handle, id_get_view), JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Binds the Java interface name to this managed type; read by JniPeerMembers,
		/// ThresholdType and java_class_ref.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/control/Control", typeof (IControlInvoker));
	}
}
