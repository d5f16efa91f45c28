using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/interface[@name='TorchListener']"
	[Register ("com/evsanix/datacapture/core/source/TorchListener", "", "Evsanix.DataCapture.Core.Source.ITorchListenerInvoker")]
	public partial interface ITorchListener : IJavaObject {
		[Register ("onTorchStateChanged", "(Lcom/evsanix/datacapture/core/source/TorchState;)V", "")]
		void OnTorchStateChanged (TorchState state);
	}
}
