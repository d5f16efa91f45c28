/*
 * Binds a Java tap-to-focus class to managed code, with the same two-way pattern used for the zoom
 * bindings plus a boolean property. Managed code creates instances through Create(bool) or wraps
 * existing Java objects in NativeTapToFocusInvoker. The invoker forwards ShowUIIndicator,
 * AddListener, AsFocusGesture, ToJson and TriggerFocus to the Java methods named in their keys.
 * For managed subclasses, Java calls arrive through cached delegates and n_ callbacks. Each
 * callback finds the managed peer of the Java receiver, wraps any object argument, and calls the
 * abstract member. The abstract class and the invoker each hold their own JniPeerMembers.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Common.Geometry;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus", DoNotGenerateAcw=true)]
	public abstract partial class NativeTapToFocus : global::Java.Lang.Object {
		/// <summary>
		/// The abstract property maps to a Java getter and setter pair, getShowUIIndicator
		/// returning a boolean and setShowUIIndicator taking one. Each accessor's Register
		/// attribute names the connector Java uses to reach a managed override.
		/// </summary>
		public abstract bool ShowUIIndicator {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='getShowUIIndicator' and count(parameter)=0]"
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The field being registered is framework complaint")]
			[Register ("getShowUIIndicator", "()Z", "GetGetShowUIIndicatorHandler")]
			get;
			// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='setShowUIIndicator' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The field being registered is framework complaint")]
			[Register ("setShowUIIndicator", "(Z)V", "GetSetShowUIIndicator_ZHandler")]
			set;
		}

		/// <summary>
		/// Class-level JNI metadata for the Java NativeTapToFocus class. Every lookup of a static
		/// method, instance method or constructor in the abstract class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus", typeof (NativeTapToFocus));

		/// <summary>
		/// Hides the inherited class_ref so that this type reports the JNI class handle of
		/// NativeTapToFocus.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Builds a managed peer around a Java object that already exists, passing the handle and
		/// ownership rule to the base unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The base constructor is recorded in the JNI registration attribute")]
		protected NativeTapToFocus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/constructor[@name='NativeTapToFocus' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The base constructor is recorded in the JNI registration attribute")]
		public unsafe NativeTapToFocus () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base already attached a handle, the Java side exists, and creating another
			// object here would orphan it; so the constructor returns.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type of this instance, so a managed
			// subclass gets a Java object of its own registered class.
			JniObjectReference /* TValue */ temp = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// This instance takes ownership of the local reference returned above through
			// TransferLocalRef.
			SetHandle (
				temp.Handle,
				JniHandleOwnership.TransferLocalRef
			);
			// Runs the Java ()V constructor through this instance once the handle is attached;
			// calling it before SetHandle would leave no object to construct.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the getter delegate, built once on first request and then reused.
		/// </summary>
		static Delegate? cb_getShowUIIndicator;
		/// <summary>
		/// Connector named on the ShowUIIndicator getter. The runtime binds its delegate to Java's
		/// getShowUIIndicator when a managed subclass registers.
		/// </summary>
		static Delegate GetGetShowUIIndicatorHandler ()
		{
			// CreateDelegate wraps n_GetShowUIIndicator so that managed exceptions are handled at
			// the JNI boundary.
			if (cb_getShowUIIndicator is null)
				cb_getShowUIIndicator = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetShowUIIndicator);
			return cb_getShowUIIndicator;
		}

		/// <summary>
		/// Java reads the property here. The receiver handle is resolved to its managed peer, and
		/// the property value goes back as the JNI boolean.
		/// </summary>
		static bool n_GetShowUIIndicator (IntPtr jnienv, IntPtr native__this)
		{
			return ((NativeTapToFocus?) Java.Lang.Object.GetObject<NativeTapToFocus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).ShowUIIndicator;
		}

		/// <summary>
		/// Holds the setter delegate, built once on first request.
		/// </summary>
		static Delegate? cb_setShowUIIndicator_Z;
		/// <summary>
		/// Connector named on the ShowUIIndicator setter, bound to Java's setShowUIIndicator, which
		/// has signature (Z)V.
		/// </summary>
		static Delegate GetSetShowUIIndicator_ZHandler ()
		{
			if (cb_setShowUIIndicator_Z is null)
				cb_setShowUIIndicator_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetShowUIIndicator_Z);
			return cb_setShowUIIndicator_Z;
		}

		/// <summary>
		/// Java writes the property here. The boolean p0 arrives already converted and is assigned
		/// to the managed override.
		/// </summary>
		static void n_SetShowUIIndicator_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			((NativeTapToFocus?) Java.Lang.Object.GetObject<NativeTapToFocus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).ShowUIIndicator = p0;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeFocusGestureListener']]"
		[Register ("addListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGestureListener;)V", "GetAddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_Handler")]
		public abstract void AddListener (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGestureListener? p0);

		/// <summary>
		/// Holds the addListener callback delegate once it has been built.
		/// </summary>
		static Delegate? cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_;
		/// <summary>
		/// Connector for AddListener; it returns the same delegate on every call after the first.
		/// </summary>
		static Delegate GetAddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_Handler ()
		{
			// Built only on first request, so it costs nothing until a managed subclass needs Java
			// to reach AddListener.
			if (cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_ is null)
				cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_);
			return cb_addListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_;
		}

		/// <summary>
		/// Java passes the receiver and the listener as raw handles; the callback converts both to
		/// managed objects before forwarding.
		/// </summary>
		static void n_AddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Resolves the receiver to its managed peer without taking ownership of the caller's
			// reference.
			NativeTapToFocus __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeTapToFocus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetObject returns null for a zero handle, so a null listener from Java reaches
			// AddListener as null.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGestureListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGestureListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards to the managed subclass's override.
			__this.AddListener (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='asFocusGesture' and count(parameter)=0]"
		[Register ("asFocusGesture", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGesture;", "GetAsFocusGestureHandler")]
		public abstract Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGesture? AsFocusGesture ();

		/// <summary>
		/// Holds the asFocusGesture delegate, built on first request.
		/// </summary>
		static Delegate? cb_asFocusGesture;
		/// <summary>
		/// Connector named in AsFocusGesture's Register attribute.
		/// </summary>
		static Delegate GetAsFocusGestureHandler ()
		{
			if (cb_asFocusGesture is null)
				cb_asFocusGesture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsFocusGesture);
			return cb_asFocusGesture;
		}

		/// <summary>
		/// Returns the override's focus gesture to Java as a new local reference, or a zero handle
		/// for null.
		/// </summary>
		static IntPtr n_AsFocusGesture (IntPtr jnienv, IntPtr native__this)
		{
			// The cast is to NativeTapToFocus? because GetObject's result is nullable; the
			// override is then called on that peer.
			return JNIEnv.ToLocalJniHandle (((NativeTapToFocus?) Java.Lang.Object.GetObject<NativeTapToFocus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).AsFocusGesture ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='create' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("create", "(Z)Lcom/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus;", "")]
		public static unsafe NativeTapToFocus? Create (bool showUiIndicator)
		{
			// The key names create taking one boolean (Z) and returning a NativeTapToFocus.
			const string __id = "create.(Z)Lcom/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus;";
			try {
				// One argument slot holds the boolean; for example, Create(true) places true at
				// index 0.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// JniArgumentValue carries the bool as a JNI boolean.
				__args [0] = new JniArgumentValue (showUiIndicator);
				// Invokes the static Java factory with the single argument.
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Takes ownership of the returned local reference. GetObject gives the registered
				// peer or a new NativeTapToFocusInvoker, and null for a null result.
				return Java.Lang.Object.GetObject<NativeTapToFocus> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public abstract string? ToJson ();

		/// <summary>
		/// Holds the toJson delegate after first use.
		/// </summary>
		static Delegate? cb_toJson;
		static Delegate GetToJsonHandler ()
		{
			if (cb_toJson is null)
				cb_toJson = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToJson);
			return cb_toJson;
		}

		/// <summary>
		/// Wraps the override's JSON result in a new Java string for the Java caller.
		/// </summary>
		static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (((NativeTapToFocus?) Java.Lang.Object.GetObject<NativeTapToFocus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).ToJson ()!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='triggerFocus' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
		[Register ("triggerFocus", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetTriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
		public abstract void TriggerFocus (PointWithUnit? p0);

		/// <summary>
		/// Holds the triggerFocus delegate, built on first request.
		/// </summary>
		static Delegate? cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
		/// <summary>
		/// Connector named in TriggerFocus's Register attribute, bound to Java's triggerFocus,
		/// which takes a PointWithUnit.
		/// </summary>
		static Delegate GetTriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler ()
		{
			if (cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ is null)
				cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_TriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_);
			return cb_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
		}

		/// <summary>
		/// Java passes the receiver and the point as raw handles.
		/// </summary>
		static void n_TriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Finds the managed peer of the Java receiver, without taking ownership.
			NativeTapToFocus __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeTapToFocus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java point as a managed PointWithUnit; a zero handle gives null.
			global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the subclass's override with the wrapped point.
			__this.TriggerFocus (p0);
		}

		/// <summary>
		/// Returns the class metadata, so base-class instance calls resolve against
		/// NativeTapToFocus.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this binding's Java class so the runtime can tell it apart from a managed
		/// subclass's class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type that the class metadata was built for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}

	/// <summary>
	/// Wrapper for Java objects known to managed code only as NativeTapToFocus. Every member below
	/// forwards to the Java implementation.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus", DoNotGenerateAcw=true)]
	internal class NativeTapToFocusInvoker : NativeTapToFocus {

		/// <summary>
		/// Wraps an existing Java object; no Java constructor runs.
		/// </summary>
		public NativeTapToFocusInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Metadata keyed to NativeTapToFocusInvoker, used by every forwarding call in this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus", typeof (NativeTapToFocusInvoker));

		/// <summary>
		/// Makes the invoker's calls use its own metadata rather than the abstract class's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker type as this instance's threshold type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Each accessor forwards to the matching Java method on the wrapped object.
		/// </summary>
		public override unsafe bool ShowUIIndicator {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='getShowUIIndicator' and count(parameter)=0]"
			[Register ("getShowUIIndicator", "()Z", "GetGetShowUIIndicatorHandler")]
			get {
				// The key names getShowUIIndicator, which takes nothing and returns a boolean (Z).
				const string __id = "getShowUIIndicator.()Z";
				try {
					// Calls the Java getter virtually and returns its boolean directly; no
					// conversion is needed.
					return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='setShowUIIndicator' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setShowUIIndicator", "(Z)V", "GetSetShowUIIndicator_ZHandler")]
			set {
				// The key names setShowUIIndicator, which takes a boolean and returns void.
				const string __id = "setShowUIIndicator.(Z)V";
				try {
					// One slot holds the new value; setting the property to false passes false at
					// index 0.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// Invokes the Java setter on the wrapped object.
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeFocusGestureListener']]"
		[Register ("addListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGestureListener;)V", "GetAddListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGestureListener_Handler")]
		public override unsafe void AddListener (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGestureListener? p0)
		{
			// The key names addListener taking one NativeFocusGestureListener.
			const string __id = "addListener.(Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGestureListener;)V";
			try {
				// The listener's handle goes in the single slot, or IntPtr.Zero for a null
				// listener.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object reads the handle of the listener's Java peer.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatches virtually on the Java object, so the Java class's own implementation
				// runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener's managed peer alive until Java has returned, so its handle
				// is not released mid-call.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='asFocusGesture' and count(parameter)=0]"
		[Register ("asFocusGesture", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGesture;", "GetAsFocusGestureHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGesture? AsFocusGesture ()
		{
			const string __id = "asFocusGesture.()Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGesture;";
			try {
				// Calls asFocusGesture on the Java object and receives a local reference.
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetObject takes ownership of that reference and returns the managed
				// NativeFocusGesture peer, or null.
				return Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGesture>(__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public override unsafe string? ToJson ()
		{
			const string __id = "toJson.()Ljava/lang/String;";
			try {
				// Calls toJson on the Java object.
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Copies the Java string into a managed string and frees the local reference; a
				// null Java string gives null.
				return Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeTapToFocus']/method[@name='triggerFocus' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
		[Register ("triggerFocus", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetTriggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
		public override unsafe void TriggerFocus (global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit? p0)
		{
			// The key names triggerFocus taking one PointWithUnit and returning void.
			const string __id = "triggerFocus.(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
			try {
				// One slot holds the point's handle, or IntPtr.Zero when p0 is null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast reads the Java handle of the point, so PointWithUnit must be a
				// Java.Lang.Object.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Invokes Java's triggerFocus with the point.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the point's managed peer reachable until the Java call has finished with
				// its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
