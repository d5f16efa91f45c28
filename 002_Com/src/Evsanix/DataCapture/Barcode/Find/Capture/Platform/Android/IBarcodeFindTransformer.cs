using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Barcode.Find.Capture.Platform.Android {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.barcode.find.capture']/interface[@name='BarcodeFindTransformer']"
	[Register ("com/evsanix/datacapture/barcode/find/capture/BarcodeFindTransformer", "", "Evsanix.DataCapture.Barcode.Find.Capture.Platform.Android.IBarcodeFindTransformerInvoker")]
	public partial interface IBarcodeFindTransformer : IJavaObject {
		[Register ("transformBarcodeData", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		string TransformBarcodeData (string data);
	}
}
