/*
 * Binds a Java zoom-gesture class with a single method, toJson, in both directions. Managed code
 * that receives such an object from Java wraps it in NativeZoomGestureInvoker, which calls Java's
 * toJson and copies the string back. A managed subclass instead exposes its ToJson override to
 * Java through the cached delegate and n_ToJson.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture", DoNotGenerateAcw=true)]
	public abstract partial class NativeZoomGesture : global::Java.Lang.Object {
		/// <summary>
		/// Class-level JNI metadata for the Java NativeZoomGesture class, used for construction and
		/// lookups in the abstract class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture", typeof (NativeZoomGesture));

		/// <summary>
		/// Hides the inherited class_ref so this type reports its own JNI class handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Builds a managed peer for an existing Java object from its handle and ownership rule.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The base constructor is recorded in the JNI registration attribute")]
		protected NativeZoomGesture (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeZoomGesture']/constructor[@name='NativeZoomGesture' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:UnrecognizedReflectionPattern", Justification = "The base constructor is recorded in the JNI registration attribute")]
		public unsafe NativeZoomGesture () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for this instance's runtime type.
			JniObjectReference /* TValue */ temp = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// This instance takes ownership of the new local reference.
			SetHandle (
				temp.Handle,
				JniHandleOwnership.TransferLocalRef
			);
			// Runs the Java ()V constructor through this instance after the handle is attached.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeZoomGesture']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public abstract string? ToJson ();

		/// <summary>
		/// Holds the toJson delegate once it has been built.
		/// </summary>
		static Delegate? cb_toJson;
		/// <summary>
		/// Connector named in ToJson's Register attribute; the delegate is created on first call.
		/// </summary>
		static Delegate GetToJsonHandler ()
		{
			if (cb_toJson is null)
				cb_toJson = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToJson);
			return cb_toJson;
		}

		/// <summary>
		/// Resolves the Java receiver to its managed peer and returns the override's string to Java
		/// as a new Java string.
		/// </summary>
		static IntPtr n_ToJson (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (((NativeZoomGesture?) Java.Lang.Object.GetObject<NativeZoomGesture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)).ToJson ()!);
		}

		/// <summary>
		/// Points base-class calls at this class's metadata.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle of NativeZoomGesture.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type that the metadata was built for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}

	/// <summary>
	/// Wrapper used when a Java NativeZoomGesture reaches managed code without a managed peer; its
	/// ToJson forwards to Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture", DoNotGenerateAcw=true)]
	internal class NativeZoomGestureInvoker : NativeZoomGesture {

		/// <summary>
		/// Wraps an existing Java object without constructing a new one.
		/// </summary>
		public NativeZoomGestureInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Metadata keyed to the invoker type, used by the forwarding call below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeZoomGesture", typeof (NativeZoomGestureInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker as the threshold type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeZoomGesture']/method[@name='toJson' and count(parameter)=0]"
		[Register ("toJson", "()Ljava/lang/String;", "GetToJsonHandler")]
		public override unsafe string? ToJson ()
		{
			// The key names toJson, which takes nothing and returns a java.lang.String.
			const string __id = "toJson.()Ljava/lang/String;";
			try {
				// Calls toJson virtually on the wrapped Java object.
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Copies the result into a managed string and releases the local reference; a null
				// Java string gives null.
				return Android.Runtime.JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
