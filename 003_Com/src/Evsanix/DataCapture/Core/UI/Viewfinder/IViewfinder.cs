using System;
using Android.Runtime;
using Java.Interop;
using System.Text;

namespace Evsanix.DataCapture.Core.UI.Viewfinder {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/interface[@name='Viewfinder']"
	[Register ("com/evsanix/datacapture/core/ui/viewfinder/Viewfinder", "", "Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinderInvoker")]
	public partial interface IViewfinder : IJavaObject {
		[Register ("_viewfinderImpl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "")]
		global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder _viewfinderImpl ();
	}
}
