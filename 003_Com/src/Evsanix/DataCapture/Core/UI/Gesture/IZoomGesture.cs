using System;
using Android.Runtime;
using Java.Interop;
using System.ComponentModel;
using System.Diagnostics;

namespace Evsanix.DataCapture.Core.UI.Gesture {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='ZoomGesture']"
	[Register ("com/evsanix/datacapture/core/ui/gesture/ZoomGesture", "", "Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureInvoker")]
	public partial interface IZoomGesture : IJavaObject {
		[Register ("addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V", "")]
		void AddListener (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener listener);

		[Register ("removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;)V", "")]
		void RemoveListener (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener listener);

		[Register ("toJson", "()Ljava/lang/String;", "")]
		string ToJson ();

		[Register ("triggerZoomIn", "()V", "")]
		void TriggerZoomIn ();

		[Register ("triggerZoomOut", "()V", "")]
		void TriggerZoomOut ();
	}
}
