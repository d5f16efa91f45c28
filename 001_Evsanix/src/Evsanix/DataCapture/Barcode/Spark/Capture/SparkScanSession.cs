using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;
using Java.Lang;
using Evsanix.DataCapture.Barcode.Data;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Spark.Capture {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.capture']/class[@name='SparkScanSession']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", DoNotGenerateAcw=true)]
	public abstract partial class SparkScanSession : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/capture/SparkScanSession", typeof (SparkScanSession));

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

		protected SparkScanSession (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract long FrameSequenceId { [global::Android.Runtime.Register ("getFrameSequenceId", "()J", "GetGetFrameSequenceIdHandler")] get; }

		public abstract global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Barcode> NewlyRecognizedBarcodes { [global::Android.Runtime.Register ("getNewlyRecognizedBarcodes", "()Ljava/util/List;", "GetGetNewlyRecognizedBarcodesHandler")] get; }

		[global::Android.Runtime.Register ("reset", "()V", "GetResetHandler")]
		public abstract void Reset ();
	}
}
