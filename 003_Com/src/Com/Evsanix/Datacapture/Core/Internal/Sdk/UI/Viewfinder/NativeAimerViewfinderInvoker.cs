/*
 * Implements the abstract members of NativeAimerViewfinder for Java objects that have no .NET
 * subclass behind them, which is what Create hands back. Each member forwards to the Java method
 * of the same name through this class's own JniPeerMembers cache, using virtual dispatch so that
 * the Java object's implementation runs. The color setters pass the wrapper's handle, or a null
 * reference for null, and keep the argument alive until Java returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder {

/// <summary>
/// Registered to the same Java class as its base. No Java wrapper class is produced for it.
/// </summary>
[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder", DoNotGenerateAcw=true)]
internal class NativeAimerViewfinderInvoker : NativeAimerViewfinder {

	/// <summary>
	/// Only wraps an existing Java object, passing the handle and ownership rule on to the base
	/// constructor.
	/// </summary>
	public NativeAimerViewfinderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

	/// <summary>
	/// A separate cache typed to the invoker. ThresholdType therefore reports this class, while
	/// ThresholdClass is inherited from the base and still names the Java class.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder", typeof (NativeAimerViewfinderInvoker));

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

	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? DotColor {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='getDotColor' and count(parameter)=0]"
		[Register ("getDotColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetDotColorHandler")]
		get {
			const string __id = "getDotColor.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
			try {
				// InvokeAbstractObjectMethod dispatches virtually, which is needed because the
				// Java method is abstract here and only the object's concrete Java class
				// implements it.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The wrapper takes over the returned local reference, and a zero handle gives a
				// null color.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='setDotColor' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor']]"
		[Register ("setDotColor", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V", "GetSetDotColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
		set {
			const string __id = "setDotColor.(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V";
			try {
				// One-slot argument buffer on the stack, matching the single parameter in the
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null color is sent as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the color wrapper reachable until Java has returned, so its handle stays
				// valid during the call.
				GC.KeepAlive (value);
			}
		}
	}

	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor? FrameColor {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='getFrameColor' and count(parameter)=0]"
		[Register ("getFrameColor", "()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;", "GetGetFrameColorHandler")]
		get {
			const string __id = "getFrameColor.()Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;";
			try {
				// Same virtual call as the DotColor getter, aimed at getFrameColor.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeColor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='setFrameColor' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.graphics.NativeColor']]"
		[Register ("setFrameColor", "(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V", "GetSetFrameColor_Lcom_evsanix_datacapture_core_internal_sdk_common_graphics_NativeColor_Handler")]
		set {
			const string __id = "setFrameColor.(Lcom/evsanix/datacapture/core/internal/sdk/common/graphics/NativeColor;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null is sent as a zero handle here as well.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the passed color alive until setFrameColor has returned.
				GC.KeepAlive (value);
			}
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeAimerViewfinder']/method[@name='asViewfinder' and count(parameter)=0]"
	[Register ("asViewfinder", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "GetAsViewfinderHandler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder AsViewfinder ()
	{
		const string __id = "asViewfinder.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;";
		try {
			// Forwards to the Java asViewfinder and wraps the returned object with ownership of
			// the local reference.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

}

}
