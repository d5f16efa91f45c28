/*
 * Exposes a Java enum of device orientations to .NET. Four static properties read the enum
 * constants from Java static fields, ValueOf looks a constant up by name, and Values returns all
 * of them. Each access crosses into Java through the shared _members table and comes back as a
 * managed wrapper. The properties cache nothing on the .NET side, so every read goes back to Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Orientation {
	/// <summary>
	/// <para>Identifies the orientation of the device.</para>
	/// </summary>
	/// <java-name>
	/// com/evsanix/datacapture/core/ui/orientation/DeviceOrientation
	/// </java-name>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/orientation/DeviceOrientation", DoNotGenerateAcw=true)]
	public sealed class DeviceOrientation : global::Java.Lang.Enum {
		/// <summary>
		/// Peer-member table for the Java enum class; static fields and methods are resolved
		/// through it by name and JNI type signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/orientation/DeviceOrientation", typeof (DeviceOrientation));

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

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientation']/field[@name='LANDSCAPE_LEFT']"
		[Register ("LANDSCAPE_LEFT")]
		public static global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation LandscapeLeft {
			get {
				// Each read fetches the LANDSCAPE_LEFT static field again and wraps it.
				// TransferLocalRef gives the local reference from the field read to GetObject, so
				// nothing is left to delete.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation> (_members.StaticFields.GetObjectValue ("LANDSCAPE_LEFT.Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientation']/field[@name='LANDSCAPE_RIGHT']"
		[Register ("LANDSCAPE_RIGHT")]
		public static global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation LandscapeRight {
			get {
				// The other orientation properties follow the same read-and-wrap steps, each with
				// its own field name and the enum's type signature.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation> (_members.StaticFields.GetObjectValue ("LANDSCAPE_RIGHT.Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientation']/field[@name='PORTRAIT']"
		[Register ("PORTRAIT")]
		public static global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation Portrait {
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation> (_members.StaticFields.GetObjectValue ("PORTRAIT.Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientation']/field[@name='PORTRAIT_UPSIDE_DOWN']"
		[Register ("PORTRAIT_UPSIDE_DOWN")]
		public static global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation PortraitUpsideDown {
			get {
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation> (_members.StaticFields.GetObjectValue ("PORTRAIT_UPSIDE_DOWN.Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Wraps an existing Java enum constant; no public constructor is offered because the
		/// values are the ones the Java enum defines.
		/// </summary>
		internal DeviceOrientation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientation']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation ValueOf (string? name)
		{
			// The .NET string must become a Java string before JNI can pass it, and a null name
			// becomes a null reference. Java's Enum.valueOf rejects null with
			// NullPointerException. It also rejects any name that is not an exact constant name,
			// e.g. "portrait" instead of "PORTRAIT", with IllegalArgumentException.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the local reference in finally keeps it from building up in the JNI
				// local reference table, whether valueOf returned or threw.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.orientation']/class[@name='DeviceOrientation']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation[] Values ()
		{
			// values() takes no arguments, so null is passed. JNIEnv.GetArray turns the returned
			// Java array into a managed array of wrappers, taking over its local reference. Java
			// builds a new array on each call, in the enum's declaration order, which need not
			// match the order of the properties above.
			return (global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/ui/orientation/DeviceOrientation;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.UI.Orientation.DeviceOrientation));
		}
	}
}
