/*
 * Lets .NET code turn a JsonValue into a BarcodeCaptureFeedback by calling a Java-side
 * deserializer. FromJson passes the JSON object's JNI handle to the Java static method fromJson
 * and wraps the Java object that comes back. Every member resolves through the one static _members
 * table, which looks up and caches JNI class, field and method IDs from name-and-signature
 * strings. Instance reads the Java static INSTANCE field, and the Threshold and JniPeerMembers
 * overrides tell the Java.Lang.Object base which Java class this wrapper stands for.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;


namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Feedback {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.feedback']/class[@name='BarcodeCaptureFeedbackDeserializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCaptureFeedbackDeserializer", DoNotGenerateAcw=true)]
	public sealed partial class BarcodeCaptureFeedbackDeserializer : global::Java.Lang.Object {
		/// <summary>
		/// Built from the JNI class name. Each field read and method call in this class resolves
		/// through it, so if this name does not match the Java class, every lookup fails at run
		/// time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCaptureFeedbackDeserializer", typeof (BarcodeCaptureFeedbackDeserializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static BarcodeCaptureFeedbackDeserializer Instance {
			get {
				// The key is the field name, a dot, then its JNI type descriptor. TransferLocalRef
				// hands the local reference that JNI returns over to the wrapper, and every read
				// of Instance repeats the static-field fetch.
				return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Feedback.BarcodeCaptureFeedbackDeserializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCaptureFeedbackDeserializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		internal BarcodeCaptureFeedbackDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.feedback']/class[@name='BarcodeCaptureFeedbackDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.json.JsonValue']]"
		[Register ("fromJson", "(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback FromJson (global::Evsanix.DataCapture.Core.Json.JsonValue json)
		{
			const string __id = "fromJson.(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/barcode/feedback/BarcodeCaptureFeedback;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Feedback.BarcodeCaptureFeedback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps json reachable until the JNI call returns. Only its raw handle was passed,
				// so if the peer were collected mid-call, that handle could be released while Java
				// is still using it.
				global::System.GC.KeepAlive (json);
			}
		}

	}
}
