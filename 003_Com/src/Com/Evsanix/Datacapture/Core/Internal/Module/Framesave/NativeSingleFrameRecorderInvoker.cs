/*
 * Calls the Java methods of NativeSingleFrameRecorder for a Java instance with no managed
 * subclass. Each override packs its arguments into a stack-allocated JNI argument array and calls
 * the Java method of the same name. It then releases the local references it made and keeps
 * managed arguments alive until the call returns. No state is kept apart from the static member
 * table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave;

[Register("com/evsanix/datacapture/core/internal/module/framesave/NativeSingleFrameRecorder", DoNotGenerateAcw=true)]
internal class NativeSingleFrameRecorderInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeSingleFrameRecorder {
	/// <summary>
	/// Uses the same Java class name as the base type, but reports this invoker as the managed peer
	/// type.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeSingleFrameRecorder", typeof (NativeSingleFrameRecorderInvoker));

	public NativeSingleFrameRecorderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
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

	[Register ("saveAsync", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetSaveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
	public override unsafe void SaveAsync (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p1)
	{
		try {
			// Two slots match the two object parameters of the Java signature; the slot order must
			// follow that signature.
			JniArgumentValue* args = stackalloc JniArgumentValue [2];
			// Null managed arguments become null Java references, and the Java side decides how to
			// handle them.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("saveAsync.(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", this, args);
		} finally {
			// Keeps both peers reachable until the Java call returns, so their handles are not
			// released during the call.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}

	[Register ("saveAsyncWithPrefix", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetSaveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
	public override unsafe void SaveAsyncWithPrefix (string p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p2)
	{
		// Unlike the object arguments, the prefix needs a new Java string, which the finally block
		// frees whether or not the call succeeds.
		IntPtr nativePrefix = JNIEnv.NewString (p0);
		try {
			// Three slots follow the Java signature's order: prefix, frame data, then context.
			JniArgumentValue* args = stackalloc JniArgumentValue [3];
			args [0] = new JniArgumentValue (nativePrefix);
			args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
			args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : p2.Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("saveAsyncWithPrefix.(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", this, args);
		} finally {
			// p0 needs no KeepAlive because only its Java copy, nativePrefix, is passed to Java.
			JNIEnv.DeleteLocalRef (nativePrefix);
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
		}
	}

	[Register ("waitUntilSavesAreCompleted", "()V", "GetWaitUntilSavesAreCompletedHandler")]
	public override unsafe void WaitUntilSavesAreCompleted ()
	{
		// Forwarded with no arguments; any waiting happens inside the Java method, and this call
		// returns when that method returns.
		_members.InstanceMethods.InvokeAbstractVoidMethod ("waitUntilSavesAreCompleted.()V", this, null);
	}
}
