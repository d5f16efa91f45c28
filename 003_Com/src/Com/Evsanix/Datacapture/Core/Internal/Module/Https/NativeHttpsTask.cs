using System;
using Android.Runtime;
using Java.Interop;
using Javax.Net.Ssl;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https']/class[@name='NativeHttpsTask']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTask", DoNotGenerateAcw=true)]
	public abstract partial class NativeHttpsTask : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTask", typeof (NativeHttpsTask));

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

		protected NativeHttpsTask (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsError? Error { [Register ("getError", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsError;", "GetGetErrorHandler")] get; }

		public abstract int Id { [Register ("getId", "()I", "GetGetIdHandler")] get; }

		public abstract float Progress { [Register ("getProgress", "()F", "GetGetProgressHandler")] get; }

		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsRequest Request { [Register ("getRequest", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsRequest;", "GetGetRequestHandler")] get; }

		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsResponse? Response { [Register ("getResponse", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsResponse;", "GetGetResponseHandler")] get; }

		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState State { [Register ("getState", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", "GetGetStateHandler")] get; }

		[Register ("cancel", "()V", "GetCancelHandler")]
		public abstract void Cancel ();

		[Register ("start", "()V", "GetStartHandler")]
		public abstract void Start ();
	}
}
