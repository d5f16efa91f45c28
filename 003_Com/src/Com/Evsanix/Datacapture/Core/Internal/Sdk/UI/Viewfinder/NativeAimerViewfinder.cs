/*
 * Exposes a Java viewfinder object that has a dot color and a frame color to .NET, and lets Java
 * call into .NET subclasses of it. Calls from .NET go through the static JniPeerMembers cache,
 * which finds Java methods by name and JNI signature. The static factory and the default-color
 * getters use that cache directly, while the abstract members are filled in by the invoker class
 * that wraps Java-created instances. Calls from Java into a .NET subclass arrive through the n_
 * callbacks. Each callback is reached through a lazily cached delegate whose getter is named in
 * the Register attribute of the matching abstract member.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder {

/// <summary>
/// Binds this abstract type to the Java class of the same name. DoNotGenerateAcw means no Java
/// wrapper class is produced for it, because that Java class already exists.
/// </summary>
[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder", DoNotGenerateAcw=true)]
public abstract class NativeAimerViewfinder : global::Java.Lang.Object {
	/// <summary>
	/// Member lookup cache used by the constructor, the static calls and the instance calls. It is
	/// keyed on the Java class name, so a wrong name here breaks every lookup in this class.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder", typeof (NativeAimerViewfinder));

	/// <summary>
	/// Raw JNI handle of the Java class, taken from the same cache. It is internal so that other
	/// types in this assembly can reach the class handle without an instance.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Hands the Java.Lang.Object base the cache above, so member calls on this instance resolve
	/// against this Java class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Together with ThresholdType, tells the runtime the Java class and .NET type at this binding
	/// level. The runtime compares an instance's actual type against them, for example when
	/// deciding how a call should dispatch.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps a Java object that already exists. The transfer argument says whether this wrapper
	/// takes over the passed JNI reference or leaves it with the caller; the invoker's constructor
	/// comes through here.
	/// </summary>
	protected NativeAimerViewfinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/constructor[@name='NativeAimerViewfinder' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe NativeAimerViewfinder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// JNI signature of the Java constructor that takes no arguments.
		const string __id = "()V";

		// A handle that is already set means the Java object exists, for example when Java created
		// it and is now building its .NET peer. In that case creating a second Java object must be
		// skipped.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		try {
			// Creates the Java object for the runtime type of this instance. A .NET subclass
			// therefore gets an object of its own Java counterpart rather than one of this
			// abstract class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Adopts the returned local reference. TransferLocalRef makes this wrapper responsible
			// for that reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the ()V constructor on the new object. It must come after SetHandle, because it
			// acts on the handle just stored.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Cached delegate for Java calls to getDotColor on a .NET subclass. It stays null until the
	/// runtime first asks for the handler.
	/// </summary>
	static Delegate? cb_getDotColor;
#pragma warning disable 0169
	static Delegate GetGetDotColorHandler ()
	{
		if (cb_getDotColor is null)
			cb_getDotColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDotColor);
		return cb_getDotColor;
	}

	/// <summary>
	/// Entry point from Java: finds the .NET object behind the Java reference, reads its DotColor,
	/// and returns the color as a new local JNI reference for the Java caller.
	/// </summary>
	static IntPtr n_GetDotColor (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer is used because the incoming reference belongs to the JNI call, not to the
		// wrapper that is looked up.
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.DotColor);
	}
#pragma warning restore 0169

#pragma warning disable 0169
	/// <summary>
	/// Same lazy cache, here for the setDotColor callback.
	/// </summary>
	static Delegate? cb_setDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_;
#pragma warning restore 0169

#pragma warning disable 0169
	/// <summary>
	/// Named in the setter's Register attribute. It builds the delegate from n_SetDotColor the
	/// first time it is asked for.
	/// </summary>
	static Delegate GetSetDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler ()
	{
		if (cb_setDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ is null)
			cb_setDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_);
		return cb_setDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_;
	}

	/// <summary>
	/// Java calling setDotColor on a .NET subclass lands here. Both references are wrapped without
	/// taking ownership, and the color is handed to the subclass's DotColor setter.
	/// </summary>
	static void n_SetDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.DotColor = p0;
	}
#pragma warning restore 0169

	/// <summary>
	/// Abstract color property. .NET subclasses implement it and Java reaches their code through
	/// the handlers named in the attributes, while plain Java objects are served by
	/// NativeAimerViewfinderInvoker.
	/// </summary>
	public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? DotColor {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='getDotColor' and count(parameter)=0]"
		[Register ("getDotColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetDotColorHandler")]
		get;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='setDotColor' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor']]"
		[Register ("setDotColor", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V", "GetSetDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
		set;
	}

	/// <summary>
	/// Reads the Java static getDotColorDefault, so no viewfinder instance is needed. The result is
	/// nullable because the Java side may return null.
	/// </summary>
	public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? DotColorDefault {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='getDotColorDefault' and count(parameter)=0]"
		[Register ("getDotColorDefault", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "")]
		get {
			// Method name plus JNI signature. It must match the Java declaration exactly, or the
			// lookup fails at run time.
			const string __id = "getDotColorDefault.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef lets the returned wrapper take over the local reference from
				// the call; a zero handle yields null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for Java calls to getFrameColor, following the same pattern as the DotColor
	/// callbacks.
	/// </summary>
	static Delegate? cb_getFrameColor;
#pragma warning disable 0169
	/// <summary>
	/// Named in the FrameColor getter's Register attribute. It builds the delegate on first use and
	/// returns the cached one after that.
	/// </summary>
	static Delegate GetGetFrameColorHandler ()
	{
		if (cb_getFrameColor is null)
			cb_getFrameColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFrameColor);
		return cb_getFrameColor;
	}

	/// <summary>
	/// Reads FrameColor from the .NET object behind the Java reference and returns it to Java as a
	/// new local reference.
	/// </summary>
	static IntPtr n_GetFrameColor (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.FrameColor);
	}
#pragma warning restore 0169

#pragma warning disable 0169
	static Delegate? cb_setFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_;
#pragma warning restore 0169

#pragma warning disable 0169
	static Delegate GetSetFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler ()
	{
		if (cb_setFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ is null)
			cb_setFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_);
		return cb_setFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_;
	}

	/// <summary>
	/// Stores the color passed from Java through the subclass's FrameColor setter. Neither incoming
	/// reference is taken over.
	/// </summary>
	static void n_SetFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.FrameColor = p0;
	}
#pragma warning restore 0169

	/// <summary>
	/// Abstract frame color, implemented by .NET subclasses or forwarded to Java by the invoker.
	/// </summary>
	public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? FrameColor {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='getFrameColor' and count(parameter)=0]"
		[Register ("getFrameColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetFrameColorHandler")]
		get;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='setFrameColor' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor']]"
		[Register ("setFrameColor", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V", "GetSetFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
		set;
	}

	/// <summary>
	/// Static read of the Java default frame color. It works like DotColorDefault, and its result
	/// is nullable.
	/// </summary>
	public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? FrameColorDefault {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='getFrameColorDefault' and count(parameter)=0]"
		[Register ("getFrameColorDefault", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "")]
		get {
			const string __id = "getFrameColorDefault.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for Java calls to asViewfinder on a .NET subclass.
	/// </summary>
	static Delegate? cb_asViewfinder;
#pragma warning disable 0169
	static Delegate GetAsViewfinderHandler ()
	{
		if (cb_asViewfinder is null)
			cb_asViewfinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsViewfinder);
		return cb_asViewfinder;
	}

	/// <summary>
	/// Returns the subclass's AsViewfinder result to Java as a local reference.
	/// </summary>
	static IntPtr n_AsViewfinder (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.AsViewfinder ());
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='asViewfinder' and count(parameter)=0]"
	[Register ("asViewfinder", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "GetAsViewfinderHandler")]
	public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder AsViewfinder ();

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='create' and count(parameter)=0]"
	[Register ("create", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder;", "")]
	public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder Create ()
	{
		// Name and signature of the Java static factory that returns a NativeAimerViewfinder.
		const string __id = "create.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder;";
		try {
			// The Java side builds the object, so its concrete class is chosen there.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetObject picks the .NET wrapper for the result. Because this class is abstract, a
			// Java object with no .NET peer is wrapped in NativeAimerViewfinderInvoker.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}
}

}
