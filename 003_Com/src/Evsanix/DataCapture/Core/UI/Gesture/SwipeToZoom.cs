/*
 * Lets .NET code drive a Java swipe-to-zoom gesture object by forwarding each call through JNI to
 * the Java peer behind this wrapper's handle. An instance is made in one of three ways: Create,
 * the constructor taking a NativeSwipeToZoom, or the internal IntPtr constructor that adopts an
 * existing Java object. Every instance method follows the same steps. It looks up the Java method
 * ID once and caches it in a static field, turns any object argument into its handle (null becomes
 * a Java null), makes the call, and then keeps the managed argument alive until the call returns.
 * All class and type lookups go through the single static _members descriptor.
 */
using System;
using System.ComponentModel;

using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture;

#pragma warning disable 1591

// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']"
[global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/gesture/SwipeToZoom", DoNotGenerateAcw=true)]
public sealed class SwipeToZoom : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture {
	/// <summary>
	/// Public way to get a fresh Java-backed instance with no arguments, since the parameterless
	/// constructor is internal.
	/// </summary>
	public static SwipeToZoom Create ()
	{
		return new SwipeToZoom ();
	}

	/// <summary>
	/// Handle of the Java class, read from _members on every access. Each GetMethodID lookup below
	/// resolves against it, so the names and signatures passed there must match that Java class or
	/// the lookup fails when the method is first called.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Gives the Java.Lang.Object base the shared _members descriptor so that creation and calls
	/// target this class's Java type.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Reports to the base type the same Java class handle that class_ref returns.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Reports to the base type the managed type registered in _members, which is SwipeToZoom.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Used when an existing Java SwipeToZoom handle is wrapped. The transfer argument decides
	/// whether this wrapper takes over that reference or leaves the caller's reference alone.
	/// </summary>
	internal SwipeToZoom (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/constructor[@name='SwipeToZoom' and count(parameter)=0]"
	[global::Android.Runtime.Register (".ctor", "()V", "")]
	internal unsafe SwipeToZoom () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// The base constructor was given IntPtr.Zero, so a non-zero handle here means a Java
		// object is already attached. Returning stops a second one from being created.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero) {
			return;
		}
		// Asks Java to allocate an object for this instance's runtime type; the result carries a
		// local reference.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
		// Adopts the local reference and releases it once the wrapper holds its own reference.
		// This must run before FinishCreateInstance, which acts on the object now attached to this
		// wrapper.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// Runs the Java no-argument constructor on the object just allocated.
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/constructor[@name='SwipeToZoom' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeSwipeToZoom']]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Using member 'Java.Interop.JniPeerMembers.JniConstructorMeta.Invoke(?, ?)' which has 'RequiresUnreferencedCodeAttribute' can break functionality when trimming application code", Justification = "Deprecated members will be eventually removed")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in target method or type. The generic parameter of the source method or type does not have matching annotations.", Justification = "Deprecated members will be eventually removed")]
	[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom;)V", "")]
	public unsafe SwipeToZoom (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeSwipeToZoom impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// Same guard as the parameterless constructor: an already attached handle means there is
		// nothing to create.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero) {
			return;
		}
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null impl is sent as a Java null rather than rejected here; the Java constructor
			// decides what that means.
			__args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
			// This signature string picks the one-argument Java constructor and has to match the
			// Register attribute above it.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom;)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom;)V", this, __args);
		} finally {
			// Only impl's raw handle went into __args, so impl is kept reachable until the Java
			// constructor has returned and its handle cannot be released mid-call.
			global::System.GC.KeepAlive (impl);
		}
	}

	/// <summary>
	/// Cached method ID for _impl. Zero means it has not been looked up yet.
	/// </summary>
	static IntPtr id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeSwipeToZoom_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/method[@name='_impl' and count(parameter)=0]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Using member 'Android.Runtime.BoundaryClassMapping.ClassMappingManager<TJavaObject, TManagedObject>.CreateInstance(IntPtr, JniHandleOwnership, Type?)' which has 'RequiresUnreferencedCodeAttribute' can break functionality when trimming application code", Justification = "Deprecated members will be eventually removed")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in target method or type. The generic parameter of the source method or type does not have matching annotations.", Justification = "Deprecated members will be eventually removed")]
	[Register ("_impl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom;", "")]
	internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeSwipeToZoom _impl ()
	{
		// The lookup runs only on the first call; later calls reuse the stored ID.
		if (id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeSwipeToZoom_ == IntPtr.Zero)
			id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeSwipeToZoom_ = JNIEnv.GetMethodID (class_ref, "_impl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeSwipeToZoom;");
		// Wraps the returned local reference as NativeSwipeToZoom, or reuses a managed peer
		// already registered for that Java object, and frees the local reference because of
		// TransferLocalRef.
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeSwipeToZoom> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id__impl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeSwipeToZoom_), JniHandleOwnership.TransferLocalRef)!;
	}

	static IntPtr id__zoomGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/method[@name='_zoomGestureImpl' and count(parameter)=0]"
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Using member 'Android.Runtime.BoundaryClassMapping.ClassMappingManager<TJavaObject, TManagedObject>.CreateInstance(IntPtr, JniHandleOwnership, Type?)' which has 'RequiresUnreferencedCodeAttribute' can break functionality when trimming application code", Justification = "Deprecated members will be eventually removed")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in target method or type. The generic parameter of the source method or type does not have matching annotations.", Justification = "Deprecated members will be eventually removed")]
	[Register ("_zoomGestureImpl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;", "")]
	internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture _zoomGestureImpl ()
	{
		if (id__zoomGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ == IntPtr.Zero)
			id__zoomGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_ = JNIEnv.GetMethodID (class_ref, "_zoomGestureImpl", "()Lcom/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture;");
		// Same lookup-and-wrap path as _impl, but the result is typed as NativeZoomGesture.
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeZoomGesture> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id__zoomGestureImpl_Lcom_evsanix_datacapture_core_internal_module_ui_NativeZoomGesture_), JniHandleOwnership.TransferLocalRef)!;
	}

	static IntPtr id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.ZoomGestureListener']]"
	[Register ("addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V", "")]
	public unsafe void AddListener (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener listener)
	{
		if (id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ == IntPtr.Zero)
			id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ = JNIEnv.GetMethodID (class_ref, "addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V");
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The listener is cast to Java.Lang.Object to reach its handle, so an
			// IZoomGestureListener implementation that does not derive from Java.Lang.Object
			// throws InvalidCastException here. A null listener is sent as a Java null.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_addListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_, __args);
		} finally {
			// Only the listener's handle crossed into Java, so the managed object is held alive
			// until the call has returned.
			global::System.GC.KeepAlive (listener);
		}
	}

	static IntPtr id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/method[@name='removeListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.ZoomGestureListener']]"
	[Register ("removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V", "")]
	public unsafe void RemoveListener (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener listener)
	{
		if (id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ == IntPtr.Zero)
			id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_ = JNIEnv.GetMethodID (class_ref, "removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V");
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			// Marshals the listener exactly as AddListener does, so the same rules apply to null
			// and to implementations that do not derive from Java.Lang.Object.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeListener_Lcom_evsanix_datacapture_core_ui_gesture_ZoomGestureListener_, __args);
		} finally {
			global::System.GC.KeepAlive (listener);
		}
	}

	static IntPtr id_toJson;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/method[@name='toJson' and count(parameter)=0]"
	[Register ("toJson", "()Ljava/lang/String;", "")]
	public unsafe string ToJson ()
	{
		// Method ID resolved once and then reused, like every other member here.
		if (id_toJson == IntPtr.Zero)
			id_toJson = JNIEnv.GetMethodID (class_ref, "toJson", "()Ljava/lang/String;");
		try {
			// Java returns a local string reference. GetString copies it into a .NET string, and
			// TransferLocalRef makes it free that reference afterwards.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toJson), JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	static IntPtr id_triggerZoomIn;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/method[@name='triggerZoomIn' and count(parameter)=0]"
	[Register ("triggerZoomIn", "()V", "")]
	public unsafe void TriggerZoomIn ()
	{
		if (id_triggerZoomIn == IntPtr.Zero)
			id_triggerZoomIn = JNIEnv.GetMethodID (class_ref, "triggerZoomIn", "()V");
		try {
			// Takes no arguments, so nothing needs marshalling or keeping alive; only this
			// instance's handle is passed.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_triggerZoomIn);
		} finally {
		}
	}

	static IntPtr id_triggerZoomOut;
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/class[@name='SwipeToZoom']/method[@name='triggerZoomOut' and count(parameter)=0]"
	[Register ("triggerZoomOut", "()V", "")]
	public unsafe void TriggerZoomOut ()
	{
		if (id_triggerZoomOut == IntPtr.Zero)
			id_triggerZoomOut = JNIEnv.GetMethodID (class_ref, "triggerZoomOut", "()V");
		try {
			// Same shape as TriggerZoomIn, but it invokes the Java triggerZoomOut method.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_triggerZoomOut);
		} finally {
		}
	}

	/// <summary>
	/// Returns a new IZoomGestureListenerImplementor constructed with this instance as its
	/// argument.
	/// </summary>
	IZoomGestureListenerImplementor __CreateIZoomGestureListenerImplementor ()
	{
		return new IZoomGestureListenerImplementor (this);
	}

	/// <summary>
	/// Single descriptor holding the Java class path and the managed type. class_ref,
	/// JniPeerMembers, ThresholdClass, ThresholdType and both creating constructors read it, and
	/// its path string must match the Register attribute on the class.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/SwipeToZoom", typeof (SwipeToZoom));

}
