/*
 * Wraps a Java object that maps an integer rotation to a DeviceOrientation constant. A caller
 * first builds the Java object through the public constructor, then calls MapRotationToOrientation
 * on it. The answer comes back as the managed DeviceOrientation wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Orientation {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientationMapper']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/orientation/DeviceOrientationMapper", DoNotGenerateAcw=true)]
	public sealed class DeviceOrientationMapper : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/orientation/DeviceOrientationMapper", typeof (DeviceOrientationMapper));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		internal DeviceOrientationMapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe DeviceOrientationMapper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle at this point means a Java object is already attached to this
			// wrapper, so a second one must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// Creation has three steps that must run in this order. StartCreateInstance allocates
			// the Java object for the "()V" constructor. SetHandle binds it to this wrapper and
			// takes over the local reference. FinishCreateInstance then runs the Java constructor
			// on it.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientationMapper']/method[@name='mapRotationToOrientation' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("mapRotationToOrientation", "(I)Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;", "")]
		public unsafe global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation MapRotationToOrientation (int rotation)
		{
			const string __id = "mapRotationToOrientation.(I)Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The rotation is passed as a plain JNI int with no range check here; which values are
			// accepted or rejected is decided by the Java method.
			__args [0] = new JniArgumentValue (rotation);
			// The nonvirtual call runs this Java class's own implementation; the class is sealed,
			// so no .NET subclass could override it.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
