/*
 * Binds a Java abstract analytics callback class to .NET in both directions. When Java calls the
 * method on a managed subclass, the registered handler supplies a cached delegate to a static
 * marshaling method. That method finds the managed peer and argument, calls the managed override
 * and hands the result back as a JNI handle. The invoker class wraps Java instances and forwards
 * the same call to Java through JNI. The parameterless constructor creates the backing Java object
 * only when no handle is set yet.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Analytics {
/** Callback invoked to extend an analytics event with extra data. */

[Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/analytics/NativeEventExtensionDelegate", DoNotGenerateAcw=true)]
public abstract class NativeEventExtensionDelegate : Java.Lang.Object {

	/// <summary>
	/// Subclasses return the extended event. The third Register argument names the handler method
	/// below, which the runtime looks up to connect the Java method to this override.
	/// </summary>
	[Android.Runtime.Register ("extendAnalyticsEvent", "(Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetExtendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
	public abstract Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? ExtendAnalyticsEvent (Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? p0);


	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Holds the JNI class lookup and member cache for this Java type. The class reference
	/// properties and the parameterless constructor all read from it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/analytics/NativeEventExtensionDelegate", typeof (NativeEventExtensionDelegate));

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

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
	/// Wraps an existing Java reference. The transfer value decides whether this wrapper takes over
	/// ownership of that handle.
	/// </summary>
	protected NativeEventExtensionDelegate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Holds the delegate that the handler below creates on its first call and then reuses on later
	/// calls.
	/// </summary>
	static Delegate? cb_extendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_;
#pragma warning disable 0169
	/// <summary>
	/// The name must match the connector string in the Register attribute on ExtendAnalyticsEvent,
	/// or the Java callback cannot be bound.
	/// </summary>
	static Delegate GetExtendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler ()
	{
		if (cb_extendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_ == null)
			cb_extendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ExtendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_);
		return cb_extendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_;
	}

	/// <summary>
	/// Runs when Java calls extendAnalyticsEvent on an object backed by a managed subclass. Both
	/// lookups use DoNotTransfer, so the JNI references stay owned by the calling Java frame.
	/// </summary>
	static IntPtr n_ExtendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Analytics.NativeEventExtensionDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Analytics.NativeEventExtensionDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? __ret = __this.ExtendAnalyticsEvent (p0);
		// Turns the managed result into a new local reference that the Java caller receives as its
		// return value.
		return JNIEnv.ToLocalJniHandle (__ret);
	}
#pragma warning restore 0169

	[Register (".ctor", "()V", "")]
	public unsafe NativeEventExtensionDelegate () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero handle here means a Java peer already exists for this object, so a second
		// Java instance must not be created.
		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [0];
			// Passing the runtime type means a managed subclass is created as its own Java class.
			// The handle is set before FinishCreateInstance, so the peer is already bound when the
			// Java constructor runs.
			JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, __args);
		} finally {
		}
	}

}

/// <summary>
/// Concrete wrapper registered under the same Java name, used for Java-side instances. Its own
/// member cache is keyed to the invoker type.
/// </summary>
[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/analytics/NativeEventExtensionDelegate", DoNotGenerateAcw=true)]
internal class NativeEventExtensionDelegateInvoker : NativeEventExtensionDelegate {

	public NativeEventExtensionDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/analytics/NativeEventExtensionDelegate", typeof (NativeEventExtensionDelegateInvoker));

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

	/// <summary>
	/// Forwards the call to the Java implementation as an abstract method call through JNI. A null
	/// argument is passed as a zero handle.
	/// </summary>
	[Register ("extendAnalyticsEvent", "(Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", "GetExtendAnalyticsEvent_Lcom_evsanix_datacapture_core_internal_sdk_json_NativeJsonValue_Handler")]
	public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? ExtendAnalyticsEvent (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue? p0)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("extendAnalyticsEvent.(Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;)Lcom/evsanix/datacapture/core/internal/sdk/json/NativeJsonValue;", this, __args);
			// Java returns a local reference. TransferLocalRef lets the resulting wrapper take
			// that reference over and release it.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Json.NativeJsonValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Keeps p0 reachable until the JNI call has finished, so its handle stays valid for
			// the whole call.
			global::System.GC.KeepAlive (p0);
		}
	}

}
}
