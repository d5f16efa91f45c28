using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;

namespace Evsanix.DataCapture.Barcode.Spark.Capture.Platform.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.capture']/class[@name='SparkScanSession']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", DoNotGenerateAcw=true)]
	public abstract partial class SparkScanSessionProxy : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", typeof (SparkScanSessionProxy));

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

		protected SparkScanSessionProxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract long FrameSequenceId { [global::Android.Runtime.RegisterAttribute ("getFrameSequenceId", "()J", "GetGetFrameSequenceIdHandler")] get; }

		public abstract global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.BarcodeProxy> NewlyRecognizedBarcodesProxy { [global::Android.Runtime.RegisterAttribute ("getNewlyRecognizedBarcodes", "()Ljava/util/List;", "GetGetNewlyRecognizedBarcodesProxyHandler")] get; }

		[global::Android.Runtime.RegisterAttribute ("reset", "()V", "GetResetHandler")]
		public abstract void Reset ();
	}
}
