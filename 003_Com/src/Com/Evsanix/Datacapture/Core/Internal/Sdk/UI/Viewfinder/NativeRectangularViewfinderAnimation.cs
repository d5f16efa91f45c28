using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder']/class[@name='NativeRectangularViewfinderAnimation']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinderAnimation", DoNotGenerateAcw=true)]
	public abstract partial class NativeRectangularViewfinderAnimation : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinderAnimation", typeof (NativeRectangularViewfinderAnimation));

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

		protected NativeRectangularViewfinderAnimation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinderAnimation", DoNotGenerateAcw=true)]
	internal partial class NativeRectangularViewfinderAnimationInvoker : NativeRectangularViewfinderAnimation {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinderAnimation", typeof (NativeRectangularViewfinderAnimationInvoker));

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

		public NativeRectangularViewfinderAnimationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
