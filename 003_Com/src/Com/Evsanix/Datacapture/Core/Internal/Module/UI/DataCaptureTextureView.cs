/*
 * Exposes a Java TextureView subclass to managed code as a thin proxy. Each constructor and method
 * packs its arguments into a stack-allocated JNI argument array and calls the matching Java member
 * by its JNI signature through the shared _members table. Null managed arguments are sent as a
 * zero handle, which Java receives as null. The three-argument constructor creates a new Java
 * instance, while the handle constructor only wraps one that already exists. The onSizeChanged,
 * onTouchEvent and onWindowVisibilityChanged overrides call the Java class's own implementation
 * non-virtually rather than dispatching virtually.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	/// <java-name>
	/// com/evsanix/datacapture/core/internal/module/ui/DataCaptureTextureView
	/// </java-name>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/DataCaptureTextureView", DoNotGenerateAcw=true)]
	public sealed class DataCaptureTextureView : global::Android.Views.TextureView {
		/// <summary>
		/// Shared by every member below: it holds the Java class lookup and resolves each Java
		/// constructor or method from the signature strings passed to it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/DataCaptureTextureView", typeof (DataCaptureTextureView));

		/// <summary>
		/// Raw JNI handle of the Java class; `new` hides the base class member of the same name, so
		/// code in this class sees this class's handle.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object; transfer decides
		/// whether this wrapper owns the reference.
		/// </summary>
		internal DataCaptureTextureView (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='DataCaptureTextureView']/constructor[@name='DataCaptureTextureView' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.evsanix.datacapture.core.ui.DataCaptureView'] and parameter[3][@type='com.evsanix.datacapture.core.internal.module.ui.video.NativeVideoPreview']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;)V", "")]
		public unsafe DataCaptureTextureView (global::Android.Content.Context? p0, global::Evsanix.DataCapture.Core.UI.DataCaptureView? p1, global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview? p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call was given a zero handle, so a non-zero handle here means a Java object
			// is already attached to this wrapper, and creating a second one must be skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The three handles are stored in the Java parameter order Context,
				// DataCaptureView, NativeVideoPreview; each cast to Java.Lang.Object reads the
				// handle, and a null argument becomes a zero handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// StartCreateInstance produces the Java object, SetHandle binds this wrapper to it
				// and takes ownership of the returned local reference, and FinishCreateInstance
				// completes construction with the same arguments, so these three calls must stay
				// in this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/evsanix/datacapture/core/ui/DataCaptureView;Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;)V", this, __args);
			} finally {
				// Keeps each argument wrapper reachable until the JNI call has finished with its
				// raw handle; placing this in finally makes it hold even when the Java side
				// throws.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='DataCaptureTextureView']/method[@name='a' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.DataCaptureTextureView'] and parameter[2][@type='android.graphics.SurfaceTexture']]"
		[Register ("a", "(Lcom/evsanix/datacapture/core/internal/module/ui/DataCaptureTextureView;Landroid/graphics/SurfaceTexture;)V", "")]
		public static unsafe void A (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.DataCaptureTextureView? p0, global::Android.Graphics.SurfaceTexture? p1)
		{
			// Calls the static Java method a, passing a view instance and a SurfaceTexture as
			// plain arguments; no receiver object is involved, and a null p0 reaches Java as null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue (p1 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.StaticMethods.InvokeVoidMethod ("a.(Lcom/evsanix/datacapture/core/internal/module/ui/DataCaptureTextureView;Landroid/graphics/SurfaceTexture;)V", __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='DataCaptureTextureView']/method[@name='a' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSource']]"
		[Register ("a", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V", "")]
		public unsafe void A (global::Evsanix.DataCapture.Core.Source.IFrameSource? p0)
		{
			// The IFrameSource argument is cast to Java.Lang.Object to obtain its handle, so an
			// implementation that is not a Java.Lang.Object throws InvalidCastException before any
			// Java call is made.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("a.(Lcom/evsanix/datacapture/core/source/FrameSource;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='DataCaptureTextureView']/method[@name='e' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.DataCaptureTextureView']]"
		[Register ("e", "(Lcom/evsanix/datacapture/core/internal/module/ui/DataCaptureTextureView;)V", "")]
		public static unsafe void E (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.DataCaptureTextureView? p0)
		{
			// Calls the static Java method e with one view argument; a null p0 is sent as a Java
			// null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : p0.Handle);
				_members.StaticMethods.InvokeVoidMethod ("e.(Lcom/evsanix/datacapture/core/internal/module/ui/DataCaptureTextureView;)V", __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}


		[Register ("onSizeChanged", "(IIII)V", "")]
		protected sealed override unsafe void OnSizeChanged (int p0, int p1, int p2, int p3)
		{
			// The four ints are passed unchanged in Android's order: new width, new height, old
			// width, old height. No KeepAlive is needed because no managed object handles are
			// involved.
			const string __id = "onSizeChanged.(IIII)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}


		[Register ("onTouchEvent", "(Landroid/view/MotionEvent;)Z", "")]
		public sealed override unsafe bool OnTouchEvent (global::Android.Views.MotionEvent? p0)
		{
			const string __id = "onTouchEvent.(Landroid/view/MotionEvent;)Z";
			// The Java method's boolean result is returned unchanged, and the finally block keeps
			// the MotionEvent wrapper alive until the call returns.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}


		[Register ("onWindowVisibilityChanged", "(I)V", "")]
		protected sealed override unsafe void OnWindowVisibilityChanged ([global::Android.Runtime.GeneratedEnum] global::Android.Views.ViewStates p0)
		{
			const string __id = "onWindowVisibilityChanged.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The ViewStates value is cast to the int that the Java parameter expects; for
			// example, ViewStates.Gone is passed as 8.
			__args [0] = new JniArgumentValue ((int) p0);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

	}
}
