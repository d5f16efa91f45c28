/*
 * Wraps a Java viewfinder that holds other viewfinders, each added together with a PointWithUnit,
 * and can remove one of them or all of them. .NET code calls the Java methods through the static
 * JniPeerMembers cache, either directly for the static Create or through
 * NativeCombinedViewfinderInvoker for the abstract members. Java calls into a .NET subclass arrive
 * at the n_ callbacks, each reached through a lazily built delegate whose getter is named in the
 * Register attribute of the matching abstract method. Added viewfinders travel as NativeViewfinder
 * wrappers on both paths.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder {

/// <summary>
/// A viewfinder which combines multiple viewfinders into a single one.
/// </summary>
[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder", DoNotGenerateAcw=true)]
public abstract class NativeCombinedViewfinder : global::Java.Lang.Object {
	/// <summary>
	/// Member lookup cache for this class, keyed on the Java class name. Every static and instance
	/// call here depends on that name being right.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder", typeof (NativeCombinedViewfinder));

	/// <summary>
	/// Raw JNI class handle. It is internal so that other types in this assembly can reach it.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Hands the Java.Lang.Object base this class's cache, so calls on an instance resolve against
	/// this Java class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// With ThresholdType, tells the runtime the Java class and .NET type at this binding level,
	/// which it compares with an instance's actual type.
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
	/// Wraps a Java object that already exists; the transfer argument decides who owns the JNI
	/// reference. NativeCombinedViewfinderInvoker constructs through here.
	/// </summary>
	protected NativeCombinedViewfinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/constructor[@name='NativeCombinedViewfinder' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe NativeCombinedViewfinder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// JNI signature of the Java constructor with no parameters.
		const string __id = "()V";

		// A handle that is already set means Java created the object and only its .NET peer is
		// being built, so no new Java object may be made.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		try {
			// Creates the Java object for this instance's runtime type, so a .NET subclass maps to
			// its own Java counterpart.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Takes ownership of the local reference from the step above.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the ()V constructor on the object whose handle was just stored; the order of
			// these three calls matters.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Cached delegate for Java calls to addViewfinder on a .NET subclass. It stays null until
	/// first requested.
	/// </summary>
	static Delegate? cb_addViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
#pragma warning disable 0169
	/// <summary>
	/// Named in AddViewfinder's Register attribute and reached only by that name. It builds the
	/// delegate on first use and returns the cached one after that.
	/// </summary>
	static Delegate GetAddViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler ()
	{
		if (cb_addViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ is null)
			cb_addViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_);
		return cb_addViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_;
	}

	/// <summary>
	/// Java entry point for addViewfinder. It turns the three raw references into .NET objects and
	/// calls the subclass's AddViewfinder.
	/// </summary>
	static void n_AddViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		// DoNotTransfer is used throughout, because these references belong to the JNI call.
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (native_p0, JniHandleOwnership.DoNotTransfer);
		// The position is wrapped as a PointWithUnit, whose .NET namespace differs from the Java
		// package in the signature.
		var p1 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.AddViewfinder (p0, p1);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='addViewfinder' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder.NativeViewfinder'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
	[Register ("addViewfinder", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetAddViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
	public abstract void AddViewfinder (Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder p0, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit p1);

	/// <summary>
	/// Cached delegate for Java calls to asViewfinder on a .NET subclass.
	/// </summary>
	static Delegate? cb_asViewfinder;
#pragma warning disable 0169
	/// <summary>
	/// Handler named in AsViewfinder's Register attribute, built once and then reused.
	/// </summary>
	static Delegate GetAsViewfinderHandler ()
	{
		if (cb_asViewfinder is null)
			cb_asViewfinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsViewfinder);
		return cb_asViewfinder;
	}

	/// <summary>
	/// Returns the subclass's AsViewfinder result to Java as a new local reference.
	/// </summary>
	static IntPtr n_AsViewfinder (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.AsViewfinder ());
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='asViewfinder' and count(parameter)=0]"
	[Register ("asViewfinder", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "GetAsViewfinderHandler")]
	public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder AsViewfinder ();

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='create' and count(parameter)=0]"
	[Register ("create", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;", "")]
	public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder Create ()
	{
		// Name and signature of the Java static factory for this type.
		const string __id = "create.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;";
		try {
			// Static call with no arguments; the Java side decides the concrete object.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Because this class is abstract, a returned Java object without a .NET peer is
			// wrapped in NativeCombinedViewfinderInvoker.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	/// <summary>
	/// Cached delegate for Java calls to removeAll on a .NET subclass.
	/// </summary>
	static Delegate? cb_removeAll;
#pragma warning disable 0169
	/// <summary>
	/// Handler named in RemoveAll's Register attribute. It builds the delegate on first request.
	/// </summary>
	static Delegate GetRemoveAllHandler ()
	{
		if (cb_removeAll is null)
			cb_removeAll = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_RemoveAll);
		return cb_removeAll;
	}

	/// <summary>
	/// Java entry point for removeAll. It looks up the .NET object and runs its RemoveAll, and
	/// there is nothing to return.
	/// </summary>
	static void n_RemoveAll (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.RemoveAll ();
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='removeAll' and count(parameter)=0]"
	[Register ("removeAll", "()V", "GetRemoveAllHandler")]
	public abstract void RemoveAll ();

	/// <summary>
	/// Cached delegate for Java calls to removeViewfinder on a .NET subclass.
	/// </summary>
	static Delegate? cb_removeViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_;
#pragma warning disable 0169
	/// <summary>
	/// Handler named in RemoveViewfinder's Register attribute, created lazily and then reused.
	/// </summary>
	static Delegate GetRemoveViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Handler ()
	{
		if (cb_removeViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_ is null)
			cb_removeViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_);
		return cb_removeViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_;
	}

	/// <summary>
	/// Java entry point for removeViewfinder. It wraps the viewfinder to remove, without taking its
	/// reference, and passes it on.
	/// </summary>
	static void n_RemoveViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (native_p0, JniHandleOwnership.DoNotTransfer);
		// Passes the wrapper obtained from the Java reference on to the subclass's
		// RemoveViewfinder.
		__this.RemoveViewfinder (p0);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='removeViewfinder' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder.NativeViewfinder']]"
	[Register ("removeViewfinder", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;)V", "GetRemoveViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Handler")]
	public abstract void RemoveViewfinder (Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder p0);
}

}
