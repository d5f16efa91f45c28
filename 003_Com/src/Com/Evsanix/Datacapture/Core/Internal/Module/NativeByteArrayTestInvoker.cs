/*
 * Wraps a Java object of class NativeByteArrayTest so managed code can call it through the base
 * type's members when the runtime has no more specific managed type for it. Both overridden
 * properties return the one static JniPeerMembers table, so every member lookup resolves against
 * that Java class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module {

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/NativeByteArrayTest", DoNotGenerateAcw=true)]
	internal class NativeByteArrayTestInvoker : NativeByteArrayTest {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/NativeByteArrayTest", typeof (NativeByteArrayTestInvoker));

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java reference; transfer says
		/// whether this wrapper takes over that JNI reference or leaves it with the caller.
		/// </summary>
		public NativeByteArrayTestInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}
	}
}
