using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='FocusGesture']"
	[Register ("com/evsanix/datacapture/core/ui/gesture/FocusGesture", "", "Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureInvoker")]
	public partial interface IFocusGesture : IJavaObject {
		bool ShowUIIndicator { [Register ("getShowUIIndicator", "()Z", "")] get; [Register ("setShowUIIndicator", "(Z)V", "")] set; }

		[Register ("addListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V", "")]
		void AddListener (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener? listener);

		[Register ("removeListener", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;)V", "")]
		void RemoveListener (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener? listener);

		[Register ("toJson", "()Ljava/lang/String;", "")]
		string ToJson ();

		[Register ("triggerFocus", "(Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
		void TriggerFocus (global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit? point);
	}
}
