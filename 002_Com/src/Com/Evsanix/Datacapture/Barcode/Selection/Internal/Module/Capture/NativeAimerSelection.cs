/*
 * Exposes a Java aimer-selection object to C# in both directions. NativeAimerSelection declares
 * abstract members for the aimer behavior, the selection strategy, conversion to a selection type,
 * and JSON export. When Java calls one of these on an object whose peer is a managed subclass, the
 * runtime asks the connector named in the member's Register attribute for a cached delegate. That
 * delegate's n_ method finds the managed peer and forwards the call. NativeAimerSelectionInvoker
 * works the other way: it wraps a Java object with no managed subclass and turns each member into
 * a JNI call by method name and signature. Both classes share one Java class name but keep
 * separate JniPeerMembers, and the static Create asks Java for a new instance and wraps it.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAimerSelection", DoNotGenerateAcw=true)]
	internal abstract class NativeAimerSelection : global::Java.Lang.Object {
		/// <summary>
		/// Peer metadata for the Java class named here. Static-method lookups, the class handle and
		/// ThresholdType all read from this one instance, which is built when the type's static
		/// fields are initialized.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAimerSelection", typeof (NativeAimerSelection));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='getAimerBehavior' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionAimerBehavior AimerBehavior {
			// The third Register argument names the static connector method that supplies the
			// native callback for Java's getAimerBehavior, so renaming that method without
			// updating this string breaks the link.
			[Register ("getAimerBehavior", "()Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionAimerBehavior;", "GetGetAimerBehaviorHandler")]
			get;
			// The JNI signature must match the Java setter exactly: one
			// BarcodeSelectionAimerBehavior object argument and a void (V) return.
			[Register ("setAimerBehavior", "(Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionAimerBehavior;)V", "GetSetAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_Handler")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='getSelectionStrategy' and count(parameter)=0]"
		public abstract global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy SelectionStrategy {
			// This member follows the same pattern as AimerBehavior: the getter and setter each
			// carry their own JNI signature and connector name.
			[Register ("getSelectionStrategy", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;", "GetGetSelectionStrategyHandler")]
			get;
			[Register ("setSelectionStrategy", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;)V", "GetSetSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_Handler")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='asSelectionType' and count(parameter)=0]"
		[Register ("asSelectionType", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;", "GetAsSelectionTypeHandler")]
		public abstract global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType AsSelectionType ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public abstract string? ToJson ();

		/// <summary>
		/// Callback delegates, one per Java-callable member. The matching Get...Handler creates
		/// each one on first request and reuses it afterwards, and the static field keeps it
		/// reachable for as long as native code may call it.
		/// </summary>
		static Delegate? cb_getAimerBehavior;
		static Delegate? cb_setAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_;
		static Delegate? cb_getSelectionStrategy;
		static Delegate? cb_setSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_;
		static Delegate? cb_asSelectionType;
		static Delegate? cb_toJson;
		/// <summary>
		/// Raw JNI handle of the Java class, read from the peer metadata. It is the same value that
		/// ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime this class's peer metadata; NativeAimerSelectionInvoker overrides this
		/// with its own instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// This is the Java class handle that the runtime treats as the reference point for this
		/// binding level.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// This is the managed type recorded in _members, here NativeAimerSelection itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this when wrapping an existing Java object. transfer says whether the
		/// wrapper takes over the JNI reference or leaves it with the caller.
		/// </summary>
		protected NativeAimerSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Connector named by the getter's Register attribute. It builds the native-callable
		/// delegate around n_GetAimerBehavior on first use and returns the cached delegate on later
		/// calls.
		/// </summary>
		static Delegate GetGetAimerBehaviorHandler ()
		{
			if (cb_getAimerBehavior == null)
				cb_getAimerBehavior = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAimerBehavior);
			return cb_getAimerBehavior;
		}

		/// <summary>
		/// Java reaches this entry point through JNI: jnienv is the calling thread's environment,
		/// and native__this is the Java object whose managed peer is wanted.
		/// </summary>
		static IntPtr n_GetAimerBehavior (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the incoming reference belongs to the JNI call frame,
			// so the wrapper must not delete it. The ! asserts that a managed peer exists for any
			// object that reaches this callback.
			global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is converted to a new local reference, which Java receives as the
			// method's return value.
			return JNIEnv.ToLocalJniHandle (__this.AimerBehavior);
		}

		/// <summary>
		/// Connector for the aimer-behavior setter, with the same lazy caching as the getter's
		/// connector.
		/// </summary>
		static Delegate GetSetAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_Handler ()
		{
			if (cb_setAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_ == null)
				cb_setAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_);
			return cb_setAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_;
		}

		/// <summary>
		/// native_p0 is the single Java argument. Unlike native__this, it is resolved without the
		/// jnienv pointer.
		/// </summary>
		static void n_SetAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// p0 is typed nullable, so a Java null argument reaches the AimerBehavior setter as
			// null.
			global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionAimerBehavior? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionAimerBehavior> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AimerBehavior = p0;
		}

		/// <summary>
		/// Connector for getSelectionStrategy; it caches its delegate the same way as the
		/// aimer-behavior connectors.
		/// </summary>
		static Delegate GetGetSelectionStrategyHandler ()
		{
			if (cb_getSelectionStrategy == null)
				cb_getSelectionStrategy = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectionStrategy);
			return cb_getSelectionStrategy;
		}

		/// <summary>
		/// Mirrors n_GetAimerBehavior, but for the selection strategy.
		/// </summary>
		static IntPtr n_GetSelectionStrategy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SelectionStrategy);
		}

		/// <summary>
		/// Connector for setSelectionStrategy, named exactly as in the setter's Register attribute.
		/// </summary>
		static Delegate GetSetSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_Handler ()
		{
			if (cb_setSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_ == null)
				cb_setSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_);
			return cb_setSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_;
		}

		/// <summary>
		/// Same wrap-and-assign sequence as n_SetAimerBehavior, with NativeSelectionStrategy as the
		/// argument type.
		/// </summary>
		static void n_SetSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SelectionStrategy = p0;
		}

		/// <summary>
		/// Connector for asSelectionType, used when Java calls the conversion on a managed
		/// subclass.
		/// </summary>
		static Delegate GetAsSelectionTypeHandler ()
		{
			if (cb_asSelectionType == null)
				cb_asSelectionType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AsSelectionType);
			return cb_asSelectionType;
		}

		/// <summary>
		/// Runs the managed AsSelectionType override and returns its NativeSelectionType result to
		/// Java as a local reference.
		/// </summary>
		static IntPtr n_AsSelectionType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AsSelectionType ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='create' and count(parameter)=0]"
		[Register ("create", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAimerSelection;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection? Create ()
		{
			// __id is the Java method name and its JNI signature joined by a dot; the peer members
			// look the method up by this key.
			const string __id = "create.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAimerSelection;";
			try {
				// Calls the Java static factory with no arguments, so the argument pointer is
				// null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands the returned local reference to the wrapper, which takes
				// ownership of it. GetObject can return an existing managed peer for the same Java
				// object instead of creating a new one.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Connector for toJson, with the same lazy delegate caching as the other connectors.
		/// </summary>
		static Delegate GetToJsonHandler ()
		{
			if (cb_toJson == null)
				cb_toJson = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToJson);
			return cb_toJson;
		}

		/// <summary>
		/// Java reaches this callback for toJson on a managed subclass.
		/// </summary>
		static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeAimerSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed string is copied into a new Java string, and that string's handle goes
			// back to the caller.
			return JNIEnv.NewString (__this.ToJson ());
		}

	}

	/// <summary>
	/// Concrete subclass that the runtime instantiates for a Java NativeAimerSelection with no
	/// managed subclass behind it; every member forwards to Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAimerSelection", DoNotGenerateAcw=true)]
	internal class NativeAimerSelectionInvoker : NativeAimerSelection {
		/// <summary>
		/// Separate peer metadata for the same Java class, tied to the invoker type, so
		/// ThresholdType below reports NativeAimerSelectionInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeAimerSelection", typeof (NativeAimerSelectionInvoker));

		/// <summary>
		/// The handle and ownership flag pass straight to the base, which stores the Java
		/// reference.
		/// </summary>
		public NativeAimerSelectionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='getAimerBehavior' and count(parameter)=0]"
		public override unsafe global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionAimerBehavior? AimerBehavior {
			// The getter keeps the base's Register data so both levels name the same Java method
			// and connector.
			[Register ("getAimerBehavior", "()Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionAimerBehavior;", "GetGetAimerBehaviorHandler")]
			get {
				const string __id = "getAimerBehavior.()Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionAimerBehavior;";
				try {
					// InvokeAbstractObjectMethod always dispatches virtually to the Java object's
					// own implementation of getAimerBehavior.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// The wrapper takes over the returned local reference; a null Java result
					// yields null.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Selection.Capture.Platform.Android.BarcodeSelectionAimerBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setAimerBehavior", "(Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionAimerBehavior;)V", "GetSetAimerBehavior_Lcom_evsanix_datacapture_barcode_selection_capture_BarcodeSelectionAimerBehavior_Handler")]
			set {
				const string __id = "setAimerBehavior.(Lcom/evsanix/datacapture/barcode/selection/capture/BarcodeSelectionAimerBehavior;)V";
				try {
					// One JNI argument slot on the stack; it is released when the setter returns.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is passed as a JNI null reference; otherwise the argument is
					// the handle of the Java object behind the wrapper.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Keeps value reachable until the Java call has returned, so its finalizer
					// cannot release the handle stored in __args while Java is still using it.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='getSelectionStrategy' and count(parameter)=0]"
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy? SelectionStrategy {
			[Register ("getSelectionStrategy", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;", "GetGetSelectionStrategyHandler")]
			get {
				const string __id = "getSelectionStrategy.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;";
				try {
					// This is the same virtual call pattern as the AimerBehavior getter, for
					// getSelectionStrategy.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionStrategy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setSelectionStrategy", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;)V", "GetSetSelectionStrategy_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionStrategy_Handler")]
			set {
				const string __id = "setSelectionStrategy.(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionStrategy;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// As in the aimer-behavior setter, null maps to IntPtr.Zero and any other
					// value passes its Java handle.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// This keeps the strategy wrapper alive across the JNI call, for the same
					// reason as in the other setter.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='asSelectionType' and count(parameter)=0]"
		[Register ("asSelectionType", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;", "GetAsSelectionTypeHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType? AsSelectionType ()
		{
			const string __id = "asSelectionType.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;";
			try {
				// Virtually invokes asSelectionType on the Java object.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The returned local reference becomes a NativeSelectionType wrapper, which owns
				// the reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.selection.internal.module.capture']/interface[@name='NativeAimerSelection']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public override unsafe string? ToJson ()
		{
			const string __id = "toJson.()Ljava/lang/String;";
			try {
				// Virtually invokes toJson; the result is a local reference to a java.lang.String.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// JNIEnv.GetString copies the Java string into a managed string and, because of
				// TransferLocalRef, frees the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
