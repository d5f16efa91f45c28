/*
 * Gives .NET code a Java tap-to-focus gesture object, and every member forwards to the Java peer
 * through JNI. Each call caches its method ID on first use, turns arguments into JNI values, and
 * calls through this wrapper's handle. Instances come from Create, from the constructor taking a
 * NativeTapToFocus, or from the internal IntPtr constructor when an existing Java object is
 * wrapped. The ShowUIIndicator property makes a JNI call on every get and set and keeps no managed
 * copy. TriggerFocus and the listener methods pass a managed object's handle and keep that object
 * alive until Java returns.
 */
using System;
using System.ComponentModel;

using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture;

#pragma warning disable 1591

// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']"
[global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/gesture/TapToFocus", DoNotGenerateAcw=true)]
public sealed class TapToFocus : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture {
	/// <summary>
	/// Public entry point for a new instance, because the parameterless constructor is internal.
	/// </summary>
	public static TapToFocus Create ()
	{
		return new TapToFocus ();
	}

	/// <summary>
	/// Java class handle taken from _members. Every method ID in this class is looked up against
	/// it, so a mismatch in name or signature surfaces when that member is first used.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Supplies the shared _members descriptor to the Java.Lang.Object base for creation and calls.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Same Java class handle as class_ref, exposed to the base type.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Managed type recorded in _members, which is TapToFocus, exposed to the base type.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps a Java TapToFocus that already exists. The transfer argument says whether this wrapper
	/// now owns the given reference.
	/// </summary>
	internal TapToFocus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/constructor[@name='TapToFocus' and count(parameter)=0]"
	[global::Android.Runtime.Register (".ctor", "()V", "")]
	internal unsafe TapToFocus () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero handle here means a Java object is already bound to this wrapper, so no new
		// one is made.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero) {
			return;
		}
		// Allocates the Java object for this instance's runtime type and yields a local reference
		// to it.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
		// The wrapper takes the local reference before the constructor runs, because
		// FinishCreateInstance calls the Java constructor on the object now bound to this wrapper.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// Invokes the Java no-argument constructor to finish initialising the object.
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/constructor[@name='TapToFocus' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeTapToFocus']]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Using member 'Java.Interop.JniPeerMembers.JniConstructorMeta.Invoke(?, ?)' which has 'RequiresUnreferencedCodeAttribute' can break functionality when trimming application code", Justification = "Deprecated members will be eventually removed")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in target method or type. The generic parameter of the source method or type does not have matching annotations.", Justification = "Deprecated members will be eventually removed")]
	[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus;)V", "")]
	public unsafe TapToFocus (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeTapToFocus impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// Guard against a second Java object when a handle is already attached.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero) {
			return;
		}
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null impl goes to Java as null; whether that is accepted is up to the Java
			// constructor.
			__args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
			// The signature selects the Java constructor taking a NativeTapToFocus and must agree
			// with the Register attribute above.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus;)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus;)V", this, __args);
		} finally {
			// impl only crossed as a raw handle, so it is held reachable until the Java
			// constructor returns.
			global::System.GC.KeepAlive (impl);
		}
	}

	/// <summary>
	/// Getter and setter call different Java methods, so each keeps its own cached ID in these two
	/// fields.
	/// </summary>
	static IntPtr id_getShowUIIndicator;
	static IntPtr id_setShowUIIndicator_Z;
	public unsafe bool ShowUIIndicator {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='getShowUIIndicator' and count(parameter)=0]"
		[Register ("getShowUIIndicator", "()Z", "")]
		get {
			// Every read goes to Java; nothing is stored on the managed side, so the result
			// reflects the Java object's current state at each call.
			if (id_getShowUIIndicator == IntPtr.Zero)
				id_getShowUIIndicator = JNIEnv.GetMethodID (class_ref, "getShowUIIndicator", "()Z");
			try {
				return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_getShowUIIndicator);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='setShowUIIndicator' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setShowUIIndicator", "(Z)V", "")]
		set {
			// The setter resolves its own method ID, separately from the getter's.
			if (id_setShowUIIndicator_Z == IntPtr.Zero)
				id_setShowUIIndicator_Z = JNIEnv.GetMethodID (class_ref, "setShowUIIndicator", "(Z)V");
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A bool travels by value, so unlike the object arguments elsewhere it needs no
				// KeepAlive.
				__args [0] = new JniArgumentValue (value);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setShowUIIndicator_Z, __args);
			} finally {
			}
		}
	}

	static IntPtr id__focusGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGesture_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='_focusGestureImpl' and count(parameter)=0]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Using member 'Android.Runtime.BoundaryClassMapping.ClassMappingManager<TJavaObject, TManagedObject>.CreateInstance(IntPtr, JniHandleOwnership, Type?)' which has 'RequiresUnreferencedCodeAttribute' can break functionality when trimming application code", Justification = "Deprecated members will be eventually removed")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in target method or type. The generic parameter of the source method or type does not have matching annotations.", Justification = "Deprecated members will be eventually removed")]
	[Register ("_focusGestureImpl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGesture;", "")]
	internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGesture _focusGestureImpl ()
	{
		// ID resolved on first use and stored for later calls.
		if (id__focusGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGesture_ == IntPtr.Zero)
			id__focusGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGesture_ = JNIEnv.GetMethodID (class_ref, "_focusGestureImpl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeFocusGesture;");
		// Wraps the returned reference as NativeFocusGesture, or reuses an existing managed peer
		// for that Java object, and frees the local reference.
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeFocusGesture> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id__focusGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeFocusGesture_), JniHandleOwnership.TransferLocalRef)!;
	}

	static IntPtr id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeTapToFocus_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='_impl' and count(parameter)=0]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Using member 'Android.Runtime.BoundaryClassMapping.ClassMappingManager<TJavaObject, TManagedObject>.CreateInstance(IntPtr, JniHandleOwnership, Type?)' which has 'RequiresUnreferencedCodeAttribute' can break functionality when trimming application code", Justification = "Deprecated members will be eventually removed")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in target method or type. The generic parameter of the source method or type does not have matching annotations.", Justification = "Deprecated members will be eventually removed")]
	[Register ("_impl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus;", "")]
	internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeTapToFocus _impl ()
	{
		if (id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeTapToFocus_ == IntPtr.Zero)
			id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeTapToFocus_ = JNIEnv.GetMethodID (class_ref, "_impl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeTapToFocus;");
		// Same path as _focusGestureImpl but typed as NativeTapToFocus; both wrap whatever object
		// the Java method hands back.
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeTapToFocus> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeTapToFocus_), JniHandleOwnership.TransferLocalRef)!;
	}

	static IntPtr id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.FocusGestureListener']]"
	[Register ("addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V", "")]
	public unsafe void AddListener (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener listener)
	{
		// Looked up once against class_ref using the FocusGestureListener signature.
		if (id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ == IntPtr.Zero)
			id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ = JNIEnv.GetMethodID (class_ref, "addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V");
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Reaching the handle needs a cast to Java.Lang.Object, so a listener implementation
			// that does not derive from it throws InvalidCastException. A null listener becomes a
			// Java null.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_, __args);
		} finally {
			// The managed listener stays alive until Java returns, since Java only received its
			// handle.
			global::System.GC.KeepAlive (listener);
		}
	}

	static IntPtr id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='removeListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.FocusGestureListener']]"
	[Register ("removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V", "")]
	public unsafe void RemoveListener (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener listener)
	{
		if (id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ == IntPtr.Zero)
			id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_ = JNIEnv.GetMethodID (class_ref, "removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V");
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			// Marshals the listener the same way AddListener does, with the same null and cast
			// behaviour.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_FocusGestureListener_, __args);
		} finally {
			// Held alive for the duration of the call, as in AddListener.
			global::System.GC.KeepAlive (listener);
		}
	}

	static IntPtr id_toJson;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='toJson' and count(parameter)=0]"
	[Register ("toJson", "()Ljava/lang/String;", "")]
	public unsafe string ToJson ()
	{
		// Method ID cached after the first lookup.
		if (id_toJson == IntPtr.Zero)
			id_toJson = JNIEnv.GetMethodID (class_ref, "toJson", "()Ljava/lang/String;");
		try {
			// The local string reference from Java is copied into a .NET string and then released
			// because of TransferLocalRef.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toJson), JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	static IntPtr id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='TapToFocus']/method[@name='triggerFocus' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
	[Register ("triggerFocus", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
	public unsafe void TriggerFocus (global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit point)
	{
		// Resolved once for the PointWithUnit signature.
		if (id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ == IntPtr.Zero)
			id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNIEnv.GetMethodID (class_ref, "triggerFocus", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V");
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// PointWithUnit is a Java-backed wrapper, so only its handle is passed. A null point
			// is sent as a Java null, and the Java method decides how to treat it.
			__args [0] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_triggerFocus_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_, __args);
		} finally {
			// Keeps point reachable until the Java triggerFocus call has returned.
			global::System.GC.KeepAlive (point);
		}
	}

	/// <summary>
	/// Returns a new IFocusGestureListenerImplementor constructed with this instance as its
	/// argument.
	/// </summary>
	IFocusGestureListenerImplementor __CreateIFocusGestureListenerImplementor ()
	{
		return new IFocusGestureListenerImplementor (this);
	}

	/// <summary>
	/// Shared descriptor pairing the Java class path with TapToFocus. The class handle, the
	/// threshold values and the creating constructors all read it, and the path must match the
	/// class's Register attribute.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/TapToFocus", typeof (TapToFocus));

}
