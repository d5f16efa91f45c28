using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/interface[@name='SequenceFrameSourceProcessListener']"
	[Register ("com/evsanix/datacapture/core/source/SequenceFrameSourceProcessListener", "", "Evsanix.DataCapture.Core.Source.ISequenceFrameSourceProcessListenerInvoker")]
	public partial interface ISequenceFrameSourceProcessListener : IJavaObject {
		[Register ("processingFinished", "([B)V", "")]
		void ProcessingFinished (byte[] buffer);
	}
}
