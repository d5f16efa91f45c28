/*
 * Binds a Java swipe-to-zoom class to managed code in both directions. Managed callers reach Java
 * through the static Create factory or, when a Java object is wrapped in managed code, through
 * NativeSwipeToZoomInvoker. Each invoker override looks up its Java method by a name-and-signature
 * key and invokes it on the wrapped object. Java reaches managed subclasses through the connector
 * methods named in each Register attribute. These hand out lazily cached delegates whose n_
 * callbacks find the managed peer of the calling Java object and forward to the abstract member.
 * Each of the two classes keeps its own JniPeerMembers, so lookups run against the type that class
 * reports.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom", DoNotGenerateAcw=true)]
	public abstract partial class NativeSwipeToZoom : global::Java.Lang.Object {
		/// <summary>
		/// Class-level JNI metadata for the Java class named by the path. Its JniPeerType supplies
		/// the class reference, and its InstanceMethods and StaticMethods look up and cache the
		/// method IDs that every call below uses.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom", typeof (NativeSwipeToZoom));

		/// <summary>
		/// Hides the inherited class_ref, so code that asks this type for its Java class gets this
		/// class's handle rather than the base object's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists. The handle and its ownership rule pass straight
		/// to the base; the runtime uses this path to build a managed peer for an object Java
		/// created.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The base constructor is recorded in the JNI registration attribute")]
		protected NativeSwipeToZoom (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/constructor[@name='NativeSwipeToZoom' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The base constructor is recorded in the JNI registration attribute")]
		public unsafe NativeSwipeToZoom () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor may already have attached a handle, for example when Java
			// created the object and is now building its managed peer. Going on would create a
			// second Java object for one managed instance, so the constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than this class's type means a managed subclass gets a Java
			// object of its own registered class, which is what lets Java calls reach that
			// subclass's overrides.
			JniObjectReference /* TValue */ temp = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the local reference from StartCreateInstance to this object,
			// which takes ownership of it; no other code may free that reference afterwards.
			SetHandle (
				temp.Handle,
				JniHandleOwnership.TransferLocalRef
			);
			// Runs the Java no-argument constructor, signature ()V, through this instance. It must
			// come after SetHandle, because it needs the handle that SetHandle just attached.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeZoomGestureListener']]"
		[Register ("addListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGestureListener;)V", "GetAddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_Handler")]
		public abstract void AddListener (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGestureListener? p0);

		/// <summary>
		/// Holds the addListener callback delegate once it has been built, so later requests reuse
		/// the same wrapper.
		/// </summary>
		static Delegate? cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_;
		/// <summary>
		/// This is the connector named in AddListener's Register attribute. The runtime calls it
		/// while registering native methods for a managed subclass and binds the returned delegate
		/// to Java's addListener.
		/// </summary>
		static Delegate GetAddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so that an exception thrown in
			// managed code is handled at the JNI boundary instead of unwinding through Java
			// frames.
			if (cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_ is null)
				cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_);
			return cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_;
		}

		/// <summary>
		/// Java calls this on a managed subclass. jnienv is the JNI environment, native__this is
		/// the Java receiver and native_p0 is the listener, each passed as a raw handle.
		/// </summary>
		static void n_AddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Finds the managed peer of the Java receiver. DoNotTransfer is used because the
			// reference belongs to the JNI caller and is valid only for this call.
			NativeSwipeToZoom __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeSwipeToZoom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The listener may be null: a zero handle makes GetObject return null, and that null
			// is what the override receives.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGestureListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGestureListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddListener (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='asZoomGesture' and count(parameter)=0]"
		[Register ("asZoomGesture", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;", "GetAsZoomGestureHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture? AsZoomGesture ();

		/// <summary>
		/// Holds the asZoomGesture delegate once GetAsZoomGestureHandler has built it on first
		/// request.
		/// </summary>
		static Delegate? cb_asZoomGesture;
		static Delegate GetAsZoomGestureHandler ()
		{
			if (cb_asZoomGesture is null)
				cb_asZoomGesture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsZoomGesture);
			return cb_asZoomGesture;
		}

		/// <summary>
		/// Returns the override's gesture to Java as a new local reference. A null result becomes a
		/// zero handle, which Java sees as null.
		/// </summary>
		static IntPtr n_AsZoomGesture (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<NativeSwipeToZoom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AsZoomGesture ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='create' and count(parameter)=0]"
		[Register ("create", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeSwipeToZoom? Create ()
		{
			// The key joins the Java method name to its JNI signature: create takes no arguments
			// and returns a NativeSwipeToZoom. StaticMethods uses the key to find and cache the
			// method ID.
			const string __id = "create.()Lcom/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom;";
			try {
				// Calls the static Java factory with a null argument array, since the signature
				// takes none.
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetObject takes ownership of the returned local reference. It yields the managed
				// peer already registered for that Java object, or else a new wrapper; because
				// NativeSwipeToZoom is abstract, the new wrapper is NativeSwipeToZoomInvoker. A
				// null Java result gives null.
				return Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeSwipeToZoom>(__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public abstract string? ToJson ();

		/// <summary>
		/// Holds the toJson delegate after the first request, using the same lazy pattern as the
		/// other callbacks.
		/// </summary>
		static Delegate? cb_toJson;
		static Delegate GetToJsonHandler ()
		{
			if (cb_toJson is null)
				cb_toJson = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToJson);
			return cb_toJson;
		}

		/// <summary>
		/// Converts the override's managed JSON string into a new Java string, which Java receives
		/// as the return value.
		/// </summary>
		static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (((NativeSwipeToZoom?) Java.Lang.Object.GetObject<NativeSwipeToZoom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).ToJson ()!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='triggerZoomIn' and count(parameter)=0]"
		[Register ("triggerZoomIn", "()V", "GetTriggerZoomInHandler")]
		public abstract void TriggerZoomIn ();

		/// <summary>
		/// Holds the triggerZoomIn delegate; through it, Java reaches TriggerZoomIn on a managed
		/// subclass via n_TriggerZoomIn.
		/// </summary>
		static Delegate? cb_triggerZoomIn;
		static Delegate GetTriggerZoomInHandler ()
		{
			if (cb_triggerZoomIn is null)
				cb_triggerZoomIn = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TriggerZoomIn);
			return cb_triggerZoomIn;
		}

		/// <summary>
		/// There is no argument besides the receiver, so the peer lookup is the only step before
		/// the call.
		/// </summary>
		static void n_TriggerZoomIn (IntPtr jnienv, IntPtr native__this)
		{
			((NativeSwipeToZoom?) Java.Lang.Object.GetObject<NativeSwipeToZoom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).TriggerZoomIn ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='triggerZoomOut' and count(parameter)=0]"
		[Register ("triggerZoomOut", "()V", "GetTriggerZoomOutHandler")]
		public abstract void TriggerZoomOut ();

		/// <summary>
		/// Holds the triggerZoomOut delegate, built on first request by GetTriggerZoomOutHandler.
		/// </summary>
		static Delegate? cb_triggerZoomOut;
		static Delegate GetTriggerZoomOutHandler ()
		{
			if (cb_triggerZoomOut is null)
				cb_triggerZoomOut = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TriggerZoomOut);
			return cb_triggerZoomOut;
		}

		static void n_TriggerZoomOut (IntPtr jnienv, IntPtr native__this)
		{
			((NativeSwipeToZoom?) Java.Lang.Object.GetObject<NativeSwipeToZoom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).TriggerZoomOut ();
		}

		/// <summary>
		/// Returns the class-level metadata, so instance calls that the base class makes look up
		/// their methods on this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's own Java class and managed type.
		/// The runtime reads them to tell this binding type apart from managed subclasses of it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}

	/// <summary>
	/// Concrete wrapper for Java objects that managed code knows only as NativeSwipeToZoom. Every
	/// override forwards to the Java implementation rather than to managed code. It registers the
	/// same Java class name because it binds the same class.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom", DoNotGenerateAcw=true)]
	internal class NativeSwipeToZoomInvoker : NativeSwipeToZoom {

		/// <summary>
		/// Used only to wrap an existing Java object; it never creates a new one.
		/// </summary>
		public NativeSwipeToZoomInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Separate metadata keyed to the invoker type, so ManagedPeerType and the lookups made
		/// through this instance refer to NativeSwipeToZoomInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom", typeof (NativeSwipeToZoomInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Reports NativeSwipeToZoomInvoker, not the abstract class, as the threshold type for
			// instances of this wrapper.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeZoomGestureListener']]"
		[Register ("addListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGestureListener;)V", "GetAddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGestureListener_Handler")]
		public override unsafe void AddListener (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGestureListener? p0)
		{
			// The key names addListener taking one NativeZoomGestureListener and returning void.
			const string __id = "addListener.(Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGestureListener;)V";
			try {
				// One argument slot on the stack. Index 0 holds the listener's handle, or
				// IntPtr.Zero when p0 is null, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object reads the handle of the listener's Java peer, so p0
				// must be a Java.Lang.Object for the call to succeed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatches virtually on the Java object, so the Java class's own implementation
				// runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java call returns. Without it, the collector could
				// finalize the listener and release its handle while Java still uses it.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='asZoomGesture' and count(parameter)=0]"
		[Register ("asZoomGesture", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;", "GetAsZoomGestureHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture? AsZoomGesture ()
		{
			const string __id = "asZoomGesture.()Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;";
			try {
				// Calls asZoomGesture on the Java object. GetObject takes ownership of the local
				// reference and, because NativeZoomGesture is abstract, wraps an unknown Java
				// object in NativeZoomGestureInvoker.
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture>(__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public override unsafe string? ToJson ()
		{
			const string __id = "toJson.()Ljava/lang/String;";
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// JNIEnv.GetString copies the Java string into a managed string and releases the
				// local reference it was handed. A null Java string gives null.
				return Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='triggerZoomIn' and count(parameter)=0]"
		[Register ("triggerZoomIn", "()V", "GetTriggerZoomInHandler")]
		public override unsafe void TriggerZoomIn ()
		{
			const string __id = "triggerZoomIn.()V";
			try {
				// The signature ()V takes no arguments, so null replaces the argument array.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeSwipeToZoom']/method[@name='triggerZoomOut' and count(parameter)=0]"
		[Register ("triggerZoomOut", "()V", "GetTriggerZoomOutHandler")]
		public override unsafe void TriggerZoomOut ()
		{
			const string __id = "triggerZoomOut.()V";
			// This is the same no-argument void call as TriggerZoomIn; only the method named by
			// the key differs.
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
