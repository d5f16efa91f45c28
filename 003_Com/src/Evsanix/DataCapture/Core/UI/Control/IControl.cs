using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;
using Android.Views;
using Java.Lang;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Source;
using Evsanix.DataCapture.Core.UI;
using Evsanix.DataCapture.Core.UI.Gesture;

namespace Evsanix.DataCapture.Core.UI.Control {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.control']/interface[@name='Control']"
	[Register ("com/evsanix/datacapture/core/ui/control/Control", "", "Evsanix.DataCapture.Core.UI.Control.IControlInvoker")]
	public partial interface IControl : IJavaObject {
		[Register ("_onDataCaptureContextChanged", "(Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V", "")]
		void _onDataCaptureContextChanged (DataCaptureContext? dataCaptureContext);

		[Register ("_onDataCaptureViewChanged", "(Lcom/evsanix/datacapture/core/ui/DataCaptureView;)V", "")]
		void _onDataCaptureViewChanged (global::Evsanix.DataCapture.Core.UI.DataCaptureView? dataCaptureView);

		[Register ("_onFrameSourceChanged", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
		void _onFrameSourceChanged (global::Evsanix.DataCapture.Core.Source.IFrameSource? frameSource);

		[Register ("_onZoomGestureChanged", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
		void _onZoomGestureChanged (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture? zoomGesture);

		[Register ("_removeChildControl", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
		void _removeChildControl (IControl control);

		[Register ("_removeChildControl", "(Ljava/lang/Class;)V", "")]
		void _removeChildControl (Java.Lang.Class? type);

		[Register ("get_childControls", "()Ljava/util/List;", "")]
		global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.UI.Control.IControl>? Get_childControls ();

		[Register ("get_isControlGroup", "()Z", "")]
		bool Get_isControlGroup ();

		[Register ("get_view", "()Landroid/view/View;", "")]
		Android.Views.View Get_view ();
	}
}
