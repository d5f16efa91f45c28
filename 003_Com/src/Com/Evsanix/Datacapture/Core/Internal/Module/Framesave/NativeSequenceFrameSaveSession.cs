using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeSequenceFrameSaveSession']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveSession", DoNotGenerateAcw=true)]
	public abstract partial class NativeSequenceFrameSaveSession : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/framesave/NativeSequenceFrameSaveSession", typeof (NativeSequenceFrameSaveSession));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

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

		protected NativeSequenceFrameSaveSession (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract bool IsCollectingFrames { [Register ("isCollectingFrames", "()Z", "GetIsCollectingFramesHandler")] get; }

		[Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSessionListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_framesave_NativeFrameSaveSessionListener_Handler")]
		public abstract void AddListenerAsync (NativeFrameSaveSessionListener p0);

		[Register ("addToContext", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetAddToContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
		public abstract void AddToContext (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p0);

		[Register ("asFrameSaveSession", "()Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSession;", "GetAsFrameSaveSessionHandler")]
		public abstract NativeFrameSaveSession AsFrameSaveSession ();

		[Register ("empty", "()Z", "GetEmptyHandler")]
		public abstract bool Empty ();

		[Register ("flushPendingTasks", "()V", "GetFlushPendingTasksHandler")]
		public abstract void FlushPendingTasks ();

		[Register ("removeFromContext", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;)V", "GetRemoveFromContext_Lcom_evsanix_datacapture_core_internal_sdk_capture_NativeDataCaptureContext_Handler")]
		public abstract void RemoveFromContext (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext p0);

		[Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/framesave/NativeFrameSaveSessionListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_framesave_NativeFrameSaveSessionListener_Handler")]
		public abstract void RemoveListenerAsync (NativeFrameSaveSessionListener p0);

		[Register ("start", "()V", "GetStartHandler")]
		public abstract void Start ();

		[Register ("stop", "()V", "GetStopHandler")]
		public abstract void Stop ();
	}
}
