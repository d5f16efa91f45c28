/*
 * Mirrors the Java enum of HTTPS task states as a sealed managed class rather than a C# enum. Each
 * constant property reads the matching static field of the Java class on every access. ValueOf and
 * Values call the Java enum's own static methods, so the set of states and the rules for looking
 * them up stay in Java. All calls go through the cached _members table, which is bound to the Java
 * class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState", DoNotGenerateAcw=true)]
	public sealed class NativeHttpsTaskState : global::Java.Lang.Enum {
		/// <summary>
		/// Each get performs a JNI static-field read and wraps the result. In a hot loop, read the
		/// value into a local once instead of reading it again on every pass.
		/// </summary>
		[global::Android.Runtime.Register ("ACTIVE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState Active {
			get {
				const string __id = "ACTIVE.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("CANCELLED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState Cancelled {
			get {
				const string __id = "CANCELLED.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[global::Android.Runtime.Register ("COMPLETED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState Completed {
			get {
				const string __id = "COMPLETED.Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// The raw JNI class handle, taken from the peer type held by _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Holds field and method IDs keyed by "name.signature" strings, for example
		/// "ACTIVE.Lcom/...;" for the ACTIVE constant.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState", typeof (NativeHttpsTaskState));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		/// <summary>
		/// Gives the base class the Java class handle it uses when calls are routed directly to
		/// Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The constructor is internal, so instances come only from wrapping Java references.
		/// Managed code cannot invent a new state.
		/// </summary>
		internal NativeHttpsTaskState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https']/class[@name='NativeHttpsTaskState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState ValueOf (string name)
		{
			// Converts the name into a new Java string local reference. Java's valueOf needs the
			// exact constant name, case included: "COMPLETED" resolves, but "Completed" raises
			// IllegalArgumentException in Java, and that error reaches the caller.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Reserves one argument slot on the stack, which avoids a heap allocation for a
				// single parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Runs even when Java throws, so the string reference is always released. Without
				// it, local references would build up in the current JNI frame.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https']/class[@name='NativeHttpsTaskState']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState[] Values ()
		{
			// Java's values() returns a fresh array on each call, in the order the constants are
			// declared in Java.
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/https/NativeHttpsTaskState;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the elements into a new managed array and releases the Java array
				// reference. Changing the returned array does not affect Java.
				return (NativeHttpsTaskState[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.NativeHttpsTaskState));
			} finally {
			}
		}
	}
}
