/*
 * Bridges a Java zoom-gesture listener type to .NET in both directions. A managed subclass
 * overrides OnZoomInGesture and OnZoomOutGesture. When Java calls onZoomInGesture or
 * onZoomOutGesture, the runtime asks the handler getter named in the Register attribute for a
 * delegate. That delegate wraps a static n_ method, which finds the managed peer of the Java
 * object and forwards the gesture to it. When a Java object of this type reaches .NET with no
 * managed subclass behind it, NativeZoomGestureListenerInvoker wraps it and sends each call back
 * into Java through JNI.
 */
using System;
using Android.Runtime;
using Java.Interop;
namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeZoomGestureListener']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGestureListener", DoNotGenerateAcw=true)]
	public abstract class NativeZoomGestureListener : global::Java.Lang.Object {

		/// <summary>
		/// Raw JNI handle of the Java class, read from _members; it is internal so other bindings
		/// in this assembly can use it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the member table it uses to resolve method IDs for this
		/// Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Java class handle that the base Java.Lang.Object pairs with ThresholdType when it
		/// decides how calls on this instance are dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer says whether this peer takes over the
		/// JNI reference (TransferLocalRef) or leaves it with the caller (DoNotTransfer).
		/// </summary>
		protected NativeZoomGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeZoomGestureListener']/constructor[@name='NativeZoomGestureListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeZoomGestureListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle can already be nonzero when the runtime bound a Java instance before running
			// this constructor; in that case no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object through the no-argument constructor "()V" of the Java class
			// registered for this.GetType(), so a managed subclass gets its own Java counterpart.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			// Binds the new local reference to this peer and takes ownership of it. This must
			// happen before FinishCreateInstance, which completes construction on the bound
			// instance.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for Java's onZoomInGesture callback; it is built on the first request
		/// and reused for every later call.
		/// </summary>
		static Delegate cb_onZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the Register attribute of OnZoomInGesture. The runtime calls it to get
		/// the function it registers as the native implementation, and the null check builds that
		/// function only once.
		/// </summary>
		static Delegate GetOnZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_Handler ()
		{
			if (cb_onZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ == null)
				cb_onZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_);
			return cb_onZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_;
		}

		/// <summary>
		/// Entry point from Java: jnienv is the JNI environment, native__this is the Java listener
		/// and native_p0 is the gesture.
		/// </summary>
		static void n_OnZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Finds or creates the managed peer of the Java listener. DoNotTransfer leaves the
			// incoming reference owned by the JNI call frame.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the gesture argument. The trailing ! only silences nullability warnings, and
			// OnZoomInGesture declares its parameter nullable.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch lands in whichever subclass overrides the method, including the
			// Invoker, which calls back into Java.
			__this.OnZoomInGesture (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same lazy cache as the zoom-in delegate, used for onZoomOutGesture.
		/// </summary>
		static Delegate cb_onZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_;
#pragma warning disable 0169
		static Delegate GetOnZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_Handler ()
		{
			if (cb_onZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ == null)
				cb_onZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_);
			return cb_onZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_;
		}

		/// <summary>
		/// Mirrors the zoom-in entry point but forwards to OnZoomOutGesture.
		/// </summary>
		static void n_OnZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnZoomOutGesture (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeZoomGestureListener']/method[@name='onZoomInGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeZoomGesture']]"
		[Register ("onZoomInGesture", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;)V", "GetOnZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_Handler")]
		public abstract void OnZoomInGesture (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeZoomGestureListener']/method[@name='onZoomOutGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeZoomGesture']]"
		[Register ("onZoomOutGesture", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;)V", "GetOnZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_Handler")]
		public abstract void OnZoomOutGesture (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture? p0);

		/// <summary>
		/// Member table keyed by the Java class name. It resolves and caches the JNI IDs used by
		/// class_ref, the constructor and the Threshold members.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGestureListener", typeof (NativeZoomGestureListener));
	}

	/// <summary>
	/// Concrete wrapper the runtime uses when a Java listener with no managed subclass reaches
	/// .NET, because the abstract class cannot be instantiated.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGestureListener", DoNotGenerateAcw=true)]
	internal class NativeZoomGestureListenerInvoker : NativeZoomGestureListener {

		/// <summary>
		/// Takes over or borrows the given Java reference according to transfer.
		/// </summary>
		public NativeZoomGestureListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Returns the Invoker's own table, so ThresholdType reports the Invoker type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeZoomGestureListener']/method[@name='onZoomInGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeZoomGesture']]"
		[Register ("onZoomInGesture", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;)V", "GetOnZoomInGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_Handler")]
		public override unsafe void OnZoomInGesture (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture? p0)
		{
			// Java method name joined with its JNI signature; _members uses this key to look up
			// and cache the method ID.
			const string __id = "onZoomInGesture.(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;)V";
			try {
				// One-slot argument buffer on the stack, holding the gesture's JNI handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null gesture is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatches virtually, so the Java object's own onZoomInGesture runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java call returns, so the GC cannot collect the
				// wrapper while Java is still using its handle.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeZoomGestureListener']/method[@name='onZoomOutGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeZoomGesture']]"
		[Register ("onZoomOutGesture", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;)V", "GetOnZoomOutGesture_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_Handler")]
		public override unsafe void OnZoomOutGesture (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture? p0)
		{
			// Same marshalling steps as OnZoomInGesture, aimed at onZoomOutGesture.
			const string __id = "onZoomOutGesture.(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Separate table whose ManagedPeerType is the Invoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGestureListener", typeof (NativeZoomGestureListenerInvoker));
	}

}
