using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='GestureRecognizer']"
	[Register ("com/evsanix/datacapture/core/internal/module/ui/GestureRecognizer", "", "Com.Evsanix.Datacapture.Core.Internal.Module.UI.IGestureRecognizerInvoker")]
	public partial interface IGestureRecognizer : IJavaObject {
		[Register ("a", "(Lcom/evsanix/datacapture/core/internal/module/ui/GestureListener;Ljava/util/EnumSet;)V", "")]
		void A (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.GestureListener? p0, global::Java.Util.EnumSet? p1);
	}
}
