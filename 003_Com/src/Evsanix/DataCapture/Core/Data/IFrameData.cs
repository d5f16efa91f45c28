using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Data {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.data']/interface[@name='FrameData']"
	[Register ("com/evsanix/datacapture/core/data/FrameData", "", "Evsanix.DataCapture.Core.Data.IFrameDataInvoker")]
	public partial interface IFrameData : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/data/FrameData", DoNotGenerateAcw=true)]
	internal partial class IFrameDataInvoker : global::Java.Lang.Object, IFrameData {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/data/FrameData", typeof (IFrameDataInvoker));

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

		public IFrameDataInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
