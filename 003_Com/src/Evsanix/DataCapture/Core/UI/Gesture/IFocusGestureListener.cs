using System;
using Android.Runtime;
using Java.Interop;
using System.ComponentModel;
using System.Diagnostics;
using Evsanix.DataCapture.Core.Common.Geometry;

namespace Evsanix.DataCapture.Core.UI.Gesture {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='FocusGestureListener']"
	[Register ("com/evsanix/datacapture/core/ui/gesture/FocusGestureListener", "", "Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListenerInvoker")]
	public partial interface IFocusGestureListener : IJavaObject {
		[Register ("onFocusGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGesture;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
		void OnFocusGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture focusGesture, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit point);
	}
}
