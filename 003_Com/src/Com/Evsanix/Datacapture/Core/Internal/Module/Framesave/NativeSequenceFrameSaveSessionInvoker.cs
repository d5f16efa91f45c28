/*
 * Forwards every member of NativeSequenceFrameSaveSession to the Java method of the same name on
 * the wrapped object, for a Java instance that has no managed subclass. Managed arguments go
 * across as their JNI handles, and null becomes a null Java reference. Object results come back as
 * managed peers that take ownership of the returned local reference. No state is kept here apart
 * from the static _members table, so every query, such as IsCollectingFrames or Empty, asks Java
 * again on each call. Any required order of start, stop, context and listener calls is left to the
 * Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave;

[Register("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveSession", DoNotGenerateAcw=true)]
internal class NativeSequenceFrameSaveSessionInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeSequenceFrameSaveSession {
	/// <summary>
	/// Registered under the same Java class name as the base type but with this invoker as the
	/// managed peer type, which ThresholdType reports.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveSession", typeof (NativeSequenceFrameSaveSessionInvoker));

	public NativeSequenceFrameSaveSessionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Read from Java on every access, so it reflects the session's state after Start or Stop
	/// without any managed caching.
	/// </summary>
	public override unsafe bool IsCollectingFrames {
		[Register ("isCollectingFrames", "()Z", "GetIsCollectingFramesHandler")]
		get {
			return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isCollectingFrames.()Z", this, null);
		}
	}

	[Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSessionListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_framesave_NativeFrameSaveSessionListener_Handler")]
	public override unsafe void AddListenerAsync (NativeFrameSaveSessionListener p0)
	{
		try {
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			// A null listener is passed as IntPtr.Zero; this method leaves the handling of that to
			// the Java side.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("addListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSessionListener;)V", this, args);
		} finally {
			// Keeps the listener's managed peer alive until the Java call returns, so its handle
			// stays valid during the call.
			GC.KeepAlive (p0);
		}
	}

	[Register ("addToContext", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetAddToContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
	public override unsafe void AddToContext (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p0)
	{
		try {
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			// Uses the same handle-or-zero conversion as the listener methods, here for the
			// capture context.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("addToContext.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", this, args);
		} finally {
			GC.KeepAlive (p0);
		}
	}

	[Register ("asFrameSaveSession", "()Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSession;", "GetAsFrameSaveSessionHandler")]
	public override unsafe NativeFrameSaveSession AsFrameSaveSession ()
	{
		var result = _members.InstanceMethods.InvokeAbstractObjectMethod ("asFrameSaveSession.()Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSession;", this, null);
		// TransferLocalRef gives the returned local reference to the managed wrapper, which then
		// frees it. This reuses an existing peer for the same Java object where one is registered.
		return global::Java.Lang.Object.GetObject<NativeFrameSaveSession> (result.Handle, JniHandleOwnership.TransferLocalRef);
	}

	[Register ("empty", "()Z", "GetEmptyHandler")]
	public override unsafe bool Empty ()
	{
		// Each call queries Java, because no managed copy of the session's contents is kept.
		return _members.InstanceMethods.InvokeAbstractBooleanMethod ("empty.()Z", this, null);
	}

	[Register ("flushPendingTasks", "()V", "GetFlushPendingTasksHandler")]
	public override unsafe void FlushPendingTasks ()
	{
		// Takes no arguments and returns nothing, so no managed references need to be kept alive.
		_members.InstanceMethods.InvokeAbstractVoidMethod ("flushPendingTasks.()V", this, null);
	}

	[Register ("removeFromContext", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetRemoveFromContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
	public override unsafe void RemoveFromContext (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p0)
	{
		try {
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			// Mirrors AddToContext. The context argument is converted the same way and kept alive
			// until the call returns.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("removeFromContext.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", this, args);
		} finally {
			GC.KeepAlive (p0);
		}
	}

	[Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSessionListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_framesave_NativeFrameSaveSessionListener_Handler")]
	public override unsafe void RemoveListenerAsync (NativeFrameSaveSessionListener p0)
	{
		try {
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			// Mirrors AddListenerAsync, including turning a null listener into a null Java
			// reference.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("removeListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSessionListener;)V", this, args);
		} finally {
			GC.KeepAlive (p0);
		}
	}

	[Register ("start", "()V", "GetStartHandler")]
	public override unsafe void Start ()
	{
		// Forwarded as is. IsCollectingFrames is the way to see the effect from managed code,
		// since no flag is tracked here.
		_members.InstanceMethods.InvokeAbstractVoidMethod ("start.()V", this, null);
	}

	[Register ("stop", "()V", "GetStopHandler")]
	public override unsafe void Stop ()
	{
		// Forwarded as is, like Start.
		_members.InstanceMethods.InvokeAbstractVoidMethod ("stop.()V", this, null);
	}
}
