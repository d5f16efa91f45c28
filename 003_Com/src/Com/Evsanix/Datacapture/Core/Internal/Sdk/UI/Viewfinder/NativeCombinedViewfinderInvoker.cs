/*
 * Implements the abstract members of NativeCombinedViewfinder for Java objects with no .NET
 * subclass behind them, such as those returned by Create. Each method forwards to the Java method
 * of the same name through this class's own JniPeerMembers cache, using virtual dispatch so that
 * the Java object's implementation runs. Arguments are passed as raw handles, with a zero handle
 * for null, and are kept alive until Java returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder {

/// <summary>
/// Registered to the same Java class as its base. No Java wrapper class is produced for it.
/// </summary>
[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder", DoNotGenerateAcw=true)]
internal class NativeCombinedViewfinderInvoker : NativeCombinedViewfinder {

	/// <summary>
	/// Only wraps an existing Java object, passing the handle and ownership rule on to the base.
	/// </summary>
	public NativeCombinedViewfinderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

	/// <summary>
	/// Separate cache typed to the invoker. ThresholdType reports this class, while the inherited
	/// ThresholdClass still names the Java class.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder", typeof (NativeCombinedViewfinderInvoker));

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='addViewfinder' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder.NativeViewfinder'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
	[Register ("addViewfinder", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "GetAddViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Lcom_evsanix_datacapture_core_common_geometry_PointWithUnit_Handler")]
	public override unsafe void AddViewfinder (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder p0, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit p1)
	{
		const string __id = "addViewfinder.(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
		try {
			// Two-slot argument buffer on the stack, in the order of the JNI signature: viewfinder
			// first, then position.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Null arguments become IntPtr.Zero, which Java sees as null.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Virtual dispatch, because addViewfinder is abstract here and only the object's
			// concrete Java class implements it.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Both wrappers stay reachable until Java returns, so the handles passed in the buffer
			// remain valid.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='asViewfinder' and count(parameter)=0]"
	[Register ("asViewfinder", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "GetAsViewfinderHandler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder AsViewfinder ()
	{
		const string __id = "asViewfinder.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;";
		try {
			// Forwards to the Java asViewfinder and takes ownership of the returned local
			// reference.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='removeAll' and count(parameter)=0]"
	[Register ("removeAll", "()V", "GetRemoveAllHandler")]
	public override unsafe void RemoveAll ()
	{
		const string __id = "removeAll.()V";
		try {
			// No arguments to send, so the argument pointer is null.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		} finally {
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeCombinedViewfinder']/method[@name='removeViewfinder' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder.NativeViewfinder']]"
	[Register ("removeViewfinder", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;)V", "GetRemoveViewfinder_Lcom_evsanix_datacapture_core_internal_sdk_ui_viewfinder_NativeViewfinder_Handler")]
	public override unsafe void RemoveViewfinder (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder p0)
	{
		const string __id = "removeViewfinder.(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;)V";
		try {
			// One-slot buffer for the single viewfinder argument.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null viewfinder is sent as a zero handle.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Keeps the argument wrapper alive until removeViewfinder has returned.
			GC.KeepAlive (p0);
		}
	}

}

}
