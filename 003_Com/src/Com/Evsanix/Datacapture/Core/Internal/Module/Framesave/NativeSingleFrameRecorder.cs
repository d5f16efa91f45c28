/*
 * Maps the Java abstract class NativeSingleFrameRecorder into .NET in both directions. Managed
 * subclasses override SaveAsync, SaveAsyncWithPrefix and WaitUntilSavesAreCompleted, and Java
 * calls reach those overrides through the static n_ callbacks. Create calls the Java static
 * factory and wraps the object it returns. For each overridable method, the Register attribute
 * names a Get…Handler method. That method builds and caches a delegate around the matching n_
 * callback, using one static field per method. Each n_ callback resolves the target and every
 * argument to managed objects without taking ownership of the JNI references, then calls the
 * abstract method.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave;

[Register ("com/evsanix/datacapture/core/internal/module/framesave/NativeSingleFrameRecorder", DoNotGenerateAcw=true)]
public abstract class NativeSingleFrameRecorder : global::Java.Lang.Object {
	/// <summary>
	/// Shared member table for this Java class, used for the constructor, the static create call
	/// and the class handle.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeSingleFrameRecorder", typeof (NativeSingleFrameRecorder));

	/// <summary>
	/// Cache for the saveAsync callback delegate; it stays null until Java first asks for the
	/// handler.
	/// </summary>
	static Delegate cb_saveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_;
	/// <summary>
	/// Cache for the saveAsyncWithPrefix callback delegate, filled in on first request.
	/// </summary>
	static Delegate cb_saveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_;
	/// <summary>
	/// Cache for the waitUntilSavesAreCompleted callback delegate, filled in on first request.
	/// </summary>
	static Delegate cb_waitUntilSavesAreCompleted;

	/// <summary>
	/// Raw JNI handle of the Java class, taken from the shared member table.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	protected NativeSingleFrameRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	[Register (".ctor", "()V", "")]
	public unsafe NativeSingleFrameRecorder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// When the handle is already set, this peer is being attached to an existing Java object
		// and must not create another one.
		if (Handle != IntPtr.Zero)
			return;

		// Creates the Java object for the runtime type, takes ownership of its local reference,
		// and only then runs the Java constructor. FinishCreateInstance needs the handle to be set
		// already.
		var instance = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (instance.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

	[Register ("create", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeSingleFrameRecorder;", "")]
	public static unsafe NativeSingleFrameRecorder Create (string storageDir)
	{
		// The directory string is copied into a Java string for the call and freed in the finally
		// block, even when the call throws.
		IntPtr nativeStorageDir = JNIEnv.NewString (storageDir);
		try {
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			args [0] = new JniArgumentValue (nativeStorageDir);
			// This is a static Java method, so it is called without an instance. The local
			// reference it returns is handed to GetObject below.
			var result = _members.StaticMethods.InvokeObjectMethod ("create.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeSingleFrameRecorder;", args);
			// TransferLocalRef makes the returned wrapper own the local reference; a null Java
			// result comes back as null.
			return global::Java.Lang.Object.GetObject<NativeSingleFrameRecorder> (result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (nativeStorageDir);
		}
	}

	static Delegate GetSaveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler ()
	{
		// The delegate is built once and then reused for every later Java call to saveAsync.
		if (cb_saveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ == null)
			cb_saveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_SaveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_));
		return cb_saveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_;
	}

	static void n_SaveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		// DoNotTransfer leaves the JNI references with the calling Java frame. Peers that already
		// exist for these objects are returned instead of new wrappers.
		var recorder = global::Java.Lang.Object.GetObject<NativeSingleFrameRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var frameData = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (native_p0, JniHandleOwnership.DoNotTransfer);
		var context = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext> (native_p1, JniHandleOwnership.DoNotTransfer);
		// If Java passes null, the argument resolves to null, so overrides may receive null frame
		// data or a null context.
		recorder.SaveAsync (frameData, context);
	}

	[Register ("saveAsync", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetSaveAsync_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
	public abstract void SaveAsync (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p1);

	static Delegate GetSaveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler ()
	{
		// Built lazily in the same way, but it wraps a callback with three object parameters.
		if (cb_saveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ == null)
			cb_saveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_SaveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_));
		return cb_saveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_;
	}

	static void n_SaveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		var recorder = global::Java.Lang.Object.GetObject<NativeSingleFrameRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The prefix is copied into a managed string, and the Java string stays owned by the
		// caller.
		var prefix = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		var frameData = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (native_p1, JniHandleOwnership.DoNotTransfer);
		var context = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext> (native_p2, JniHandleOwnership.DoNotTransfer);
		// Arguments keep their Java order of prefix, frame data and context when passed to the
		// override.
		recorder.SaveAsyncWithPrefix (prefix, frameData, context);
	}

	[Register ("saveAsyncWithPrefix", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetSaveAsyncWithPrefix_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
	public abstract void SaveAsyncWithPrefix (string p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p1, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p2);

	static Delegate GetWaitUntilSavesAreCompletedHandler ()
	{
		// Built lazily; this callback takes only the environment and the target object.
		if (cb_waitUntilSavesAreCompleted == null)
			cb_waitUntilSavesAreCompleted = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_WaitUntilSavesAreCompleted));
		return cb_waitUntilSavesAreCompleted;
	}

	static void n_WaitUntilSavesAreCompleted (IntPtr jnienv, IntPtr native__this)
	{
		var recorder = global::Java.Lang.Object.GetObject<NativeSingleFrameRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Runs the override on the Java calling thread, so Java's call returns only when the
		// override returns.
		recorder.WaitUntilSavesAreCompleted ();
	}

	/// <summary>
	/// Override this to run whatever wait the subclass needs. Java calls reach it through
	/// n_WaitUntilSavesAreCompleted.
	/// </summary>
	[Register ("waitUntilSavesAreCompleted", "()V", "GetWaitUntilSavesAreCompletedHandler")]
	public abstract void WaitUntilSavesAreCompleted ();
}
