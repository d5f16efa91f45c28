using System;
using Android.Runtime;
using Java.Interop;
using System.Runtime.CompilerServices;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureListener']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureListener", DoNotGenerateAcw=true)]
	public abstract partial class NativeGestureListener : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureListener", typeof (NativeGestureListener));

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

		protected NativeGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("onDoubleTap", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", "GetOnDoubleTap_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public abstract bool OnDoubleTap (global::Evsanix.DataCapture.Core.Common.Geometry.Point? p0);

		[Register ("onSwipeDown", "()Z", "GetOnSwipeDownHandler")]
		public abstract bool OnSwipeDown ();

		[Register ("onSwipeLeft", "()Z", "GetOnSwipeLeftHandler")]
		public abstract bool OnSwipeLeft ();

		[Register ("onSwipeRight", "()Z", "GetOnSwipeRightHandler")]
		public abstract bool OnSwipeRight ();

		[Register ("onSwipeUp", "()Z", "GetOnSwipeUpHandler")]
		public abstract bool OnSwipeUp ();

		[Register ("onTap", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", "GetOnTap_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public abstract bool OnTap (global::Evsanix.DataCapture.Core.Common.Geometry.Point? p0);
	}
}
