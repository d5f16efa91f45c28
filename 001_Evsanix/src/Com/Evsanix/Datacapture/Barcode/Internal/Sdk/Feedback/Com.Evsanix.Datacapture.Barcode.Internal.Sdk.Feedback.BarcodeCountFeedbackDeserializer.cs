/*
 * Gives .NET code access to a Java deserializer that builds a BarcodeCountFeedback from a
 * JsonValue. FromJson forwards the argument's JNI handle to the Java static fromJson, named by its
 * signature string, and wraps the returned Java reference. The shared static _members table
 * resolves and caches the class and member IDs, and Instance fetches the Java singleton held in
 * the static INSTANCE field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;


namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Feedback {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.feedback']/class[@name='BarcodeCountFeedbackDeserializer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCountFeedbackDeserializer", DoNotGenerateAcw=true)]
	public sealed partial class BarcodeCountFeedbackDeserializer : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCountFeedbackDeserializer", typeof (BarcodeCountFeedbackDeserializer));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static BarcodeCountFeedbackDeserializer Instance {
			get {
				return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Feedback.BarcodeCountFeedbackDeserializer> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/barcode/internal/sdk/feedback/BarcodeCountFeedbackDeserializer;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		internal BarcodeCountFeedbackDeserializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.feedback']/class[@name='BarcodeCountFeedbackDeserializer']/method[@name='fromJson' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.json.JsonValue']]"
		[Register ("fromJson", "(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/barcode/count/feedback/BarcodeCountFeedback;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Count.Feedback.BarcodeCountFeedback FromJson (global::Evsanix.DataCapture.Core.Json.JsonValue json)
		{
			// The string is the name, a dot, then the JNI signature: one JsonValue parameter and a
			// BarcodeCountFeedback result. _members uses the whole string as the key for finding
			// and caching the method ID, so it must match the Java declaration exactly.
			const string __id = "fromJson.(Lcom/evsanix/datacapture/core/json/JsonValue;)Lcom/evsanix/datacapture/barcode/count/feedback/BarcodeCountFeedback;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null json is sent as a null JNI reference instead of being dereferenced here;
				// the Java method then receives null.
				__args [0] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject returns null for a zero handle. Otherwise it wraps the result and
				// takes over the local reference, so that reference is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Count.Feedback.BarcodeCountFeedback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Stops json from being collected before the native call completes, since only its
				// raw handle was passed.
				global::System.GC.KeepAlive (json);
			}
		}

	}
}
