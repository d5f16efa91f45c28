/*
 * Lets managed code call a Java object that implements the GestureRecognizer interface, and lets
 * Java call a managed implementation of it. Wrapping a handle first checks that the object is an
 * instance of the interface. It then keeps a global reference to the object's concrete class, so A
 * looks up its method ID on that class once and reuses it. In the other direction, a cached
 * delegate points at the n_ callback, which converts raw JNI handles into managed objects and
 * forwards them to the managed IGestureRecognizer.A. Dispose releases the global class reference
 * before the base dispose runs.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/GestureRecognizer", DoNotGenerateAcw=true)]
	internal class IGestureRecognizerInvoker : global::Java.Lang.Object, IGestureRecognizer {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/GestureRecognizer", typeof (IGestureRecognizerInvoker));

		/// <summary>
		/// Handle of the interface's Java class; Validate uses it for the instance check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Per-instance global reference to the wrapped object's concrete Java class, not the
		/// interface. It is created in the constructor, deleted in Dispose and reset to zero
		/// afterwards.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Asks the runtime for the managed object that corresponds to the handle, typed as the
		/// interface; transfer says whether the runtime takes over the JNI reference.
		/// </summary>
		public static new IGestureRecognizer? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IGestureRecognizer> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects handles whose Java object does not implement the interface, and reports the
			// object's actual Java class name in the InvalidCastException message.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.internal.module.ui.GestureRecognizer"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and reset mean that a repeated Dispose does not delete the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs inside the base constructor call, so a handle of the wrong type throws
		/// before this wrapper takes ownership of it.
		/// </summary>
		public IGestureRecognizerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame, so it is promoted to a global reference for later calls and the local one is
			// then released.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static cache for the delegate, so it is created once and stays referenced while native
		/// code may still call through it.
		/// </summary>
		static Delegate? cb_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate lazily; its type matches the callback's four IntPtr parameters and
		/// void return.
		/// </summary>
		static Delegate GetA_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_Handler ()
		{
			if (cb_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_ is null)
				cb_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_A_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_);
			return cb_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_;
		}

		static void n_A_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// The JNI references belong to the Java caller, so DoNotTransfer makes each wrapper
			// borrow its reference without taking ownership; the null-forgiving operator assumes
			// the receiver handle is never null.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.IGestureRecognizer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.IGestureRecognizer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.GestureListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.GestureListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.EnumSet? p1 = global::Java.Lang.Object.GetObject<global::Java.Util.EnumSet> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.A (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the method ID. It is looked up on the first call against the
		/// concrete class_ref, and every later call on this wrapper reuses it.
		/// </summary>
		IntPtr id_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_;
		public unsafe void A (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.GestureListener? p0, global::Java.Util.EnumSet? p1)
		{
			if (id_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_ == IntPtr.Zero)
				id_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_ = JNIEnv.GetMethodID (class_ref, "a", "(Lcom/evsanix/datacapture/core/internal/module/ui/GestureListener;Ljava/util/EnumSet;)V");
			// Arguments are packed as JValue entries in Java parameter order, and null arguments
			// become zero handles.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// CallVoidMethod dispatches virtually, so the wrapped Java object's own implementation
			// of a is the one that runs.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_a_Lcom_evsanix_datacapture_core_internal_module_ui_GestureListener_Ljava_util_EnumSet_, __args);
		}

	}
}
