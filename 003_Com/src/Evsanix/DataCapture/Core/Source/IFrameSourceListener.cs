using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.Source {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.source']/interface[@name='FrameSourceListener']"
	[Register ("com/evsanix/datacapture/core/source/FrameSourceListener", "", "Evsanix.DataCapture.Core.Source.IFrameSourceListenerInvoker")]
	public partial interface IFrameSourceListener : IJavaObject {
		[Register ("onFrameOutput", "(Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/data/FrameData;)V", "")]
		void OnFrameOutput (IFrameSource source, global::Evsanix.DataCapture.Core.Data.IFrameData frame);

		[Register ("onObservationStarted", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
		void OnObservationStarted (IFrameSource source);

		[Register ("onObservationStopped", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
		void OnObservationStopped (IFrameSource source);

		[Register ("onStateChanged", "(Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "")]
		void OnStateChanged (IFrameSource source, FrameSourceState newState);
	}
}
