/*
 * Lets .NET code run a set of static Java methods on the Control$DefaultImpls class, each taking a
 * Control as its first argument, against any IControl: reacting to a changed context, view, frame
 * source or zoom gesture, removing a child control, and reading the children or whether the
 * control is a group. Every method takes the same path. The managed arguments become JNI handles
 * in a stack array, the Java method is looked up through the shared _members table by name and
 * signature, and the arguments are kept alive until the call returns. The class keeps no instance
 * state.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Control {
	/// <java-name>
	/// com/evsanix/datacapture/core/ui/control/Control$DefaultImpls
	/// </java-name>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/control/Control$DefaultImpls", DoNotGenerateAcw=true)]
	public sealed class ControlDefaultImpls : global::Java.Lang.Object {
		/// <summary>
		/// Peer-member table for the Java class named here, shared by every member of this type.
		/// Java methods are resolved through it by a "name.signature" string, so a signature that
		/// no longer matches the Java class fails only at runtime, not at compile time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/control/Control$DefaultImpls", typeof (ControlDefaultImpls));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// This property and class_ref both return the JNI class handle held by _members, and
			// ThresholdType returns the managed type it was registered with, tying this wrapper to
			// that Java class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer states whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal ControlDefaultImpls (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("_onDataCaptureContextChanged", "(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V", "")]
		public static unsafe void _onDataCaptureContextChanged (global::Evsanix.DataCapture.Core.UI.Control.IControl _this, global::Evsanix.DataCapture.Core.Capture.DataCaptureContext? dataCaptureContext)
		{
			try {
				// Two JNI argument slots live on the stack for this call only; the signature
				// string below must list the same two parameters in the same order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// IControl is an interface, so _this is cast to Java.Lang.Object to reach its
				// handle. An implementation not derived from Java.Lang.Object throws
				// InvalidCastException here, and null is sent as a null JNI reference.
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				__args [1] = new JniArgumentValue ((dataCaptureContext == null) ? IntPtr.Zero : dataCaptureContext.Handle);
				// The key is the Java method name, a dot, and its JNI signature: two object
				// parameters and a void return.
				_members.StaticMethods.InvokeVoidMethod ("_onDataCaptureContextChanged.(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/capture/DataCaptureContext;)V", __args);
			} finally {
				// Only raw handles went to JNI, so without these calls the collector could
				// finalize the wrappers mid-call and release Java references still in use. Being
				// in finally, they run even when the Java call throws.
				GC.KeepAlive (_this);
				GC.KeepAlive (dataCaptureContext);
			}
		}

		[Register ("_onDataCaptureViewChanged", "(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)V", "")]
		public static unsafe void _onDataCaptureViewChanged (global::Evsanix.DataCapture.Core.UI.Control.IControl _this, global::Evsanix.DataCapture.Core.UI.DataCaptureView? dataCaptureView)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				__args [1] = new JniArgumentValue ((dataCaptureView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dataCaptureView).Handle);
				_members.StaticMethods.InvokeVoidMethod ("_onDataCaptureViewChanged.(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/ui/DataCaptureView;)V", __args);
			} finally {
				GC.KeepAlive (_this);
				GC.KeepAlive (dataCaptureView);
			}
		}

		/// <summary>
		/// Same pattern as _onDataCaptureContextChanged. frameSource is typed by an interface and,
		/// like _this, must be backed by a Java.Lang.Object to pass the cast.
		/// </summary>
		[Register ("_onFrameSourceChanged", "(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
		public static unsafe void _onFrameSourceChanged (global::Evsanix.DataCapture.Core.UI.Control.IControl _this, global::Evsanix.DataCapture.Core.Source.IFrameSource? frameSource)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				__args [1] = new JniArgumentValue ((frameSource == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frameSource).Handle);
				_members.StaticMethods.InvokeVoidMethod ("_onFrameSourceChanged.(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/source/FrameSource;)V", __args);
			} finally {
				GC.KeepAlive (_this);
				GC.KeepAlive (frameSource);
			}
		}

		[Register ("_onZoomGestureChanged", "(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
		public static unsafe void _onZoomGestureChanged (global::Evsanix.DataCapture.Core.UI.Control.IControl _this, global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture? zoomGesture)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				__args [1] = new JniArgumentValue ((zoomGesture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) zoomGesture).Handle);
				_members.StaticMethods.InvokeVoidMethod ("_onZoomGestureChanged.(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", __args);
			} finally {
				GC.KeepAlive (_this);
				GC.KeepAlive (zoomGesture);
			}
		}

		[Register ("_removeChildControl", "(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
		public static unsafe void _removeChildControl (global::Evsanix.DataCapture.Core.UI.Control.IControl _this, global::Evsanix.DataCapture.Core.UI.Control.IControl control)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				__args [1] = new JniArgumentValue ((control == null) ? IntPtr.Zero : ((global::Java.Lang.Object) control).Handle);
				_members.StaticMethods.InvokeVoidMethod ("_removeChildControl.(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/ui/control/Control;)V", __args);
			} finally {
				GC.KeepAlive (_this);
				GC.KeepAlive (control);
			}
		}

		/// <summary>
		/// Overload that names the child by a Java Class instead of an instance. The attribute
		/// records the Java bound T extends Control, but the C# parameter type does not enforce it,
		/// so the Class of an unrelated type is not caught here.
		/// </summary>
		[Register ("_removeChildControl", "(Lcom/evsanix/datacapture/core/ui/control/Control;Ljava/lang/Class;)V", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.evsanix.datacapture.core.ui.control.Control"})]
		public static unsafe void _removeChildControl (global::Evsanix.DataCapture.Core.UI.Control.IControl _this, global::Java.Lang.Class type)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				__args [1] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				_members.StaticMethods.InvokeVoidMethod ("_removeChildControl.(Lcom/evsanix/datacapture/core/ui/control/Control;Ljava/lang/Class;)V", __args);
			} finally {
				GC.KeepAlive (_this);
				GC.KeepAlive (type);
			}
		}

		[Register ("get_childControls", "(Lcom/evsanix/datacapture/core/ui/control/Control;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.UI.Control.IControl>? Get_childControls (global::Evsanix.DataCapture.Core.UI.Control.IControl _this)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("get_childControls.(Lcom/evsanix/datacapture/core/ui/control/Control;)Ljava/util/List;", __args);
				// FromJniHandle wraps the returned java.util.List as a JavaList of IControl.
				// TransferLocalRef hands the call's local reference to that wrapper, so it must
				// not be deleted separately.
				return global::Android.Runtime.JavaList<Evsanix.DataCapture.Core.UI.Control.IControl>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only _this needs keeping alive, because the result is already owned by the
				// returned wrapper.
				GC.KeepAlive (_this);
			}
		}

		[Register ("get_isControlGroup", "(Lcom/evsanix/datacapture/core/ui/control/Control;)Z", "")]
		public static unsafe bool Get_isControlGroup (global::Evsanix.DataCapture.Core.UI.Control.IControl _this)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((_this == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
				// A primitive boolean return needs no handle conversion or release; it comes back
				// already converted to bool.
				return _members.StaticMethods.InvokeBooleanMethod ("get_isControlGroup.(Lcom/evsanix/datacapture/core/ui/control/Control;)Z", __args);
			} finally {
				GC.KeepAlive (_this);
			}
		}

	}
}
