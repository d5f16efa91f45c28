/*
 * Converts a DeviceOrientation to a JSON string by calling a static Java method. The Java class
 * also offers one shared instance through Instance, but ToJson is static and needs no instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Orientation {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientationSerializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/orientation/DeviceOrientationSerializer", DoNotGenerateAcw=true)]
	public sealed class DeviceOrientationSerializer : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/orientation/DeviceOrientationSerializer", typeof (DeviceOrientationSerializer));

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

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientationSerializer']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientationSerializer Instance {
			get {
				// Reads the Java INSTANCE static field on every access and wraps it; the local
				// reference from the read is handed to GetObject.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientationSerializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientationSerializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Wraps an existing Java reference; with no public constructor, outside code reaches an
		/// instance through Instance.
		/// </summary>
		internal DeviceOrientationSerializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("toJson", "(Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;)Ljava/lang/String;", "")]
		public static unsafe string? ToJson (global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation orientation)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// DeviceOrientation already derives from Java.Lang.Enum, so the cast only reaches
				// its Handle; a null orientation is sent as a null reference.
				__args [0] = new JniArgumentValue ((orientation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) orientation).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("toJson.(Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;)Ljava/lang/String;", __args);
				// JNIEnv.GetString copies the Java string into a .NET string and releases the
				// local reference; a null Java result comes back as null, hence the nullable
				// return.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the orientation wrapper alive until Java has finished with its handle.
				GC.KeepAlive (orientation);
			}
		}

	}
}
