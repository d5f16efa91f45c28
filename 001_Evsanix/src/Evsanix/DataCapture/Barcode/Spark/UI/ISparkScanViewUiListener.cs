using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Spark.UI {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/interface[@name='SparkScanViewUiListener']"
	[Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanViewUiListener", "", "Evsanix.DataCapture.Barcode.Spark.UI.ISparkScanViewUiListenerInvoker")]
	internal partial interface ISparkScanViewUiListener : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/interface[@name='SparkScanViewUiListener']/method[@name='onBarcodeCountButtonTap' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.ui.SparkScanView']]"
		[Register ("onBarcodeCountButtonTap", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanView;)V", "")]
		void OnBarcodeCountButtonTap (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanView view);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/interface[@name='SparkScanViewUiListener']/method[@name='onFastFindButtonTap' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.ui.SparkScanView']]"
		[Register ("onFastFindButtonTap", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanView;)V", "")]
		void OnFastFindButtonTap (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanView view);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/interface[@name='SparkScanViewUiListener']/method[@name='onScanningModeChange' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.ui.SparkScanScanningMode']]"
		[Register ("onScanningModeChange", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode;)V", "")]
		void OnScanningModeChange (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal newScanningMode);
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanViewUiListener", DoNotGenerateAcw=true)]
	internal partial class ISparkScanViewUiListenerInvoker : global::Java.Lang.Object, ISparkScanViewUiListener {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanViewUiListener", typeof (ISparkScanViewUiListenerInvoker));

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

		public ISparkScanViewUiListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/interface[@name='SparkScanViewUiListener']/method[@name='onBarcodeCountButtonTap' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.ui.SparkScanView']]"
		[Register ("onBarcodeCountButtonTap", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanView;)V", "")]
		public unsafe void OnBarcodeCountButtonTap (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanView view)
		{
			const string __id = "onBarcodeCountButtonTap.(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/interface[@name='SparkScanViewUiListener']/method[@name='onFastFindButtonTap' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.ui.SparkScanView']]"
		[Register ("onFastFindButtonTap", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanView;)V", "")]
		public unsafe void OnFastFindButtonTap (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanView view)
		{
			const string __id = "onFastFindButtonTap.(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (view);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/interface[@name='SparkScanViewUiListener']/method[@name='onScanningModeChange' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.barcode.spark.ui.SparkScanScanningMode']]"
		[Register ("onScanningModeChange", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode;)V", "")]
		public unsafe void OnScanningModeChange (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal newScanningMode)
		{
			const string __id = "onScanningModeChange.(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((newScanningMode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) newScanningMode).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (newScanningMode);
			}
		}
	}
}
