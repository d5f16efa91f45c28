using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/interface[@name='AndroidEnvironment']"
	[Register ("com/evsanix/datacapture/core/internal/sdk/AndroidEnvironment", "", "Com.Evsanix.Datacapture.Core.Internal.Sdk.IAndroidEnvironmentInvoker")]
	public partial interface IAndroidEnvironment : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/AndroidEnvironment", DoNotGenerateAcw=true)]
	internal partial class IAndroidEnvironmentInvoker : global::Java.Lang.Object, IAndroidEnvironment {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/AndroidEnvironment", typeof (IAndroidEnvironmentInvoker));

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

		public IAndroidEnvironmentInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
