using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Common.Async {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.common.async']/interface[@name='Callback']"
	[Register ("com/evsanix/datacapture/core/common/async/Callback", "", "Evsanix.DataCapture.Core.Common.Async.ICallbackInvoker")]
	public partial interface ICallback : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/common/async/Callback", DoNotGenerateAcw=true)]
	internal partial class ICallbackInvoker : global::Java.Lang.Object, ICallback {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/common/async/Callback", typeof (ICallbackInvoker));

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

		public ICallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
