using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='ZoomGestureListener']"
	[Register ("com/evsanix/datacapture/core/ui/gesture/ZoomGestureListener", "", "Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListenerInvoker")]
	public partial interface IZoomGestureListener : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='ZoomGestureListener']/method[@name='onZoomInGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.ZoomGesture']]"
		[Register ("onZoomInGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
		void OnZoomInGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture zoomGesture);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='ZoomGestureListener']/method[@name='onZoomOutGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.ZoomGesture']]"
		[Register ("onZoomOutGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
		void OnZoomOutGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture zoomGesture);
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/gesture/ZoomGestureListener", DoNotGenerateAcw=true)]
	internal partial class IZoomGestureListenerInvoker : global::Java.Lang.Object, IZoomGestureListener {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/ZoomGestureListener", typeof (IZoomGestureListenerInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public IZoomGestureListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='ZoomGestureListener']/method[@name='onZoomInGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.ZoomGesture']]"
		[Register ("onZoomInGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
		public unsafe void OnZoomInGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture zoomGesture)
		{
			const string __id = "onZoomInGesture.(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((zoomGesture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) zoomGesture).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (zoomGesture);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.gesture']/interface[@name='ZoomGestureListener']/method[@name='onZoomOutGesture' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.gesture.ZoomGesture']]"
		[Register ("onZoomOutGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
		public unsafe void OnZoomOutGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture zoomGesture)
		{
			const string __id = "onZoomOutGesture.(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((zoomGesture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) zoomGesture).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (zoomGesture);
			}
		}
	}
}
