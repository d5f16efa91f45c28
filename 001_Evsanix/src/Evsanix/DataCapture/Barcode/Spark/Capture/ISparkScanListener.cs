using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Spark.Capture {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.capture']/interface[@name='SparkScanListener']"
	[Register ("com/evsanix/datacapture/barcode/spark/capture/SparkScanListener", "", "Evsanix.DataCapture.Barcode.Spark.Capture.ISparkScanListenerInvoker")]
	public partial interface ISparkScanListener : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.capture']/interface[@name='SparkScanListener']/method[@name='onBarcodeScanned' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScan'] and parameter[2][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScanSession'] and parameter[3][@type='com.evsanix.datacapture.core.data.FrameData']]"
		[Register ("onBarcodeScanned", "(Lcom/evsanix/datacapture/barcode/spark/capture/SparkScan;Lcom/evsanix/datacapture/barcode/spark/capture/SparkScanSession;Lcom/evsanix/datacapture/core/data/FrameData;)V", "")]
		void OnBarcodeScanned (global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScan sparkScan, global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScanSession session, global::Evsanix.DataCapture.Core.Data.IFrameData frameData);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.capture']/interface[@name='SparkScanListener']/method[@name='onSessionUpdated' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScan'] and parameter[2][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScanSession'] and parameter[3][@type='com.evsanix.datacapture.core.data.FrameData']]"
		[Register ("onSessionUpdated", "(Lcom/evsanix/datacapture/barcode/spark/capture/SparkScan;Lcom/evsanix/datacapture/barcode/spark/capture/SparkScanSession;Lcom/evsanix/datacapture/core/data/FrameData;)V", "")]
		void OnSessionUpdated (global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScan sparkScan, global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScanSession session, global::Evsanix.DataCapture.Core.Data.IFrameData frameData);
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/capture/SparkScanListener", DoNotGenerateAcw=true)]
	internal partial class ISparkScanListenerInvoker : global::Java.Lang.Object, ISparkScanListener {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/capture/SparkScanListener", typeof (ISparkScanListenerInvoker));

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

		public ISparkScanListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.capture']/interface[@name='SparkScanListener']/method[@name='onBarcodeScanned' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScan'] and parameter[2][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScanSession'] and parameter[3][@type='com.evsanix.datacapture.core.data.FrameData']]"
		[Register ("onBarcodeScanned", "(Lcom/evsanix/datacapture/barcode/spark/capture/SparkScan;Lcom/evsanix/datacapture/barcode/spark/capture/SparkScanSession;Lcom/evsanix/datacapture/core/data/FrameData;)V", "")]
		public unsafe void OnBarcodeScanned (global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScan sparkScan, global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScanSession session, global::Evsanix.DataCapture.Core.Data.IFrameData frameData)
		{
			const string __id = "onBarcodeScanned.(Lcom/evsanix/datacapture/barcode/spark/capture/SparkScan;Lcom/evsanix/datacapture/barcode/spark/capture/SparkScanSession;Lcom/evsanix/datacapture/core/data/FrameData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((sparkScan == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sparkScan).Handle);
				__args [1] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				__args [2] = new JniArgumentValue ((frameData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frameData).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (sparkScan);
				global::System.GC.KeepAlive (session);
				global::System.GC.KeepAlive (frameData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.capture']/interface[@name='SparkScanListener']/method[@name='onSessionUpdated' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScan'] and parameter[2][@type='com.evsanix.datacapture.barcode.spark.capture.SparkScanSession'] and parameter[3][@type='com.evsanix.datacapture.core.data.FrameData']]"
		[Register ("onSessionUpdated", "(Lcom/evsanix/datacapture/barcode/spark/capture/SparkScan;Lcom/evsanix/datacapture/barcode/spark/capture/SparkScanSession;Lcom/evsanix/datacapture/core/data/FrameData;)V", "")]
		public unsafe void OnSessionUpdated (global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScan sparkScan, global::Evsanix.DataCapture.Barcode.Spark.Capture.SparkScanSession session, global::Evsanix.DataCapture.Core.Data.IFrameData frameData)
		{
			const string __id = "onSessionUpdated.(Lcom/evsanix/datacapture/barcode/spark/capture/SparkScan;Lcom/evsanix/datacapture/barcode/spark/capture/SparkScanSession;Lcom/evsanix/datacapture/core/data/FrameData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((sparkScan == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sparkScan).Handle);
				__args [1] = new JniArgumentValue ((session == null) ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
				__args [2] = new JniArgumentValue ((frameData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frameData).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (sparkScan);
				global::System.GC.KeepAlive (session);
				global::System.GC.KeepAlive (frameData);
			}
		}
	}
}
