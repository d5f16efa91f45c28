/*
 * Gives managed code access to a Java HTTPS task object whose class has no managed subclass. Each
 * task property and each action forwards to the Java method with the same name and signature,
 * through JNI and the shared _members table. Object results come back as managed wrappers that
 * take over the returned local reference. The task's error, progress, request, response and state
 * stay on the Java side, so every read crosses into Java and returns the values current at that
 * moment.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Javax.Net.Ssl;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https {
	/// <summary>
	/// Binds to the same Java class name as the abstract NativeHttpsTask base.
	/// DoNotGenerateAcw=true means no Java-side wrapper class is produced for this type, so it can
	/// only wrap Java objects that already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTask", DoNotGenerateAcw=true)]
	internal class NativeHttpsTaskInvoker : NativeHttpsTask {
		/// <summary>
		/// Wraps an existing Java reference. The transfer value decides whether this wrapper takes
		/// ownership of the handle and frees it.
		/// </summary>
		public NativeHttpsTaskInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Caches JNI method IDs under keys of the form "name.signature", so each Java method is
		/// looked up only on its first call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTask", typeof (NativeHttpsTaskInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Names the managed type at which calls stop being routed to managed overrides and go
		/// straight to Java.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// A null Java result becomes null here, so callers must check Error before using it.
		/// </summary>
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsError? Error {
			[Register ("getError", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsError;", "GetGetErrorHandler")]
			get {
				const string __id = "getError.()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsError;";
				try {
					// InvokeAbstractObjectMethod makes a virtual call, so the concrete Java
					// subclass's implementation runs.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// TransferLocalRef hands the returned local reference to the wrapper, which is
					// why no DeleteLocalRef appears in this file.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsError> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// The Java int comes back as-is, with no conversion or caching.
		/// </summary>
		public override unsafe int Id {
			[Register ("getId", "()I", "GetGetIdHandler")]
			get {
				const string __id = "getId.()I";
				try {
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// The value is passed through unchanged; no range is enforced on the managed side.
		/// </summary>
		public override unsafe float Progress {
			[Register ("getProgress", "()F", "GetGetProgressHandler")]
			get {
				const string __id = "getProgress.()F";
				try {
					return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// The trailing ! only silences the nullable warning, so a null returned by Java would
		/// surface later at the point of use.
		/// </summary>
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsRequest Request {
			[Register ("getRequest", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsRequest;", "GetGetRequestHandler")]
			get {
				const string __id = "getRequest.()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsRequest;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsResponse? Response {
			[Register ("getResponse", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsResponse;", "GetGetResponseHandler")]
			get {
				const string __id = "getResponse.()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsResponse;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Compare the result with the NativeHttpsTaskState constants using Equals, which forwards
		/// to Java's equals; there, each enum constant is a single object.
		/// </summary>
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState State {
			[Register ("getState", "()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", "GetGetStateHandler")]
			get {
				const string __id = "getState.()Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// No arguments are marshalled, so the finally block has nothing to release. Any effect
		/// exists only in the Java object, because nothing is cached on the managed side.
		/// </summary>
		[Register ("cancel", "()V", "GetCancelHandler")]
		public override unsafe void Cancel ()
		{
			const string __id = "cancel.()V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Forwards to Java's start() with a virtual call, the same way Cancel does.
		/// </summary>
		[Register ("start", "()V", "GetStartHandler")]
		public override unsafe void Start ()
		{
			const string __id = "start.()V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}
	}
}
