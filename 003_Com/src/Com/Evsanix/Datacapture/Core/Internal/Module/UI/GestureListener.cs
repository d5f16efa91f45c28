/*
 * Proxies a Java gesture listener class. The constructor builds the Java object around a
 * NativeGestureListener handle. A, B, C and D each call the same-named lowercase Java method
 * non-virtually and return its boolean unchanged. A and B also have an overload that takes a
 * Point, which is passed as its JNI handle, or as zero when it is null. Every call goes through
 * the one static _members table keyed by the Java class name, and the class keeps no managed state
 * of its own.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {

	/// <java-name>
	/// com/evsanix/datacapture/core/internal/module/ui/GestureListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/GestureListener", DoNotGenerateAcw=true)]
	public sealed class GestureListener : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/GestureListener", typeof (GestureListener));

		/// <summary>
		/// Raw JNI handle of the Java class; `new` hides the inherited member of the same name.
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
		/// Wraps a Java reference that already exists without constructing a new Java object;
		/// transfer decides who owns the reference.
		/// </summary>
		internal GestureListener (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='GestureListener']/constructor[@name='GestureListener' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeGestureListener']]"
		[Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureListener;)V", "")]
		public unsafe GestureListener (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureListener? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this wrapper, so
			// construction stops here instead of creating a second Java instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener's handle is read directly without a cast; a null listener is sent
				// as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : p0.Handle);
				// Creation, binding of the handle with ownership of the local reference, and
				// completion of the Java constructor must happen in this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureListener;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper reachable until the JNI constructor call has used its
				// handle, including when Java throws.
				global::System.GC.KeepAlive (p0);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='GestureListener']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Z", "")]
		public unsafe bool A ()
		{
			// A null argument pointer is how a parameterless Java method is invoked; the lookup
			// key "a.()Z" selects this overload by its signature, not by name alone.
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("a.()Z", this, null);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='GestureListener']/method[@name='a' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("a", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", "")]
		public unsafe bool A (global::Evsanix.DataCapture.Core.Common.Geometry.Point? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Point is passed by its JNI handle, so a null Point reaches Java as null
				// rather than failing on the managed side.
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : p0.Handle);
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("a.(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='GestureListener']/method[@name='b' and count(parameter)=0]"
		[Register ("b", "()Z", "")]
		public unsafe bool B ()
		{
			// This is the same pattern as the parameterless A, but it targets Java method b with
			// signature ()Z.
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("b.()Z", this, null);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='GestureListener']/method[@name='b' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("b", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", "")]
		public unsafe bool B (global::Evsanix.DataCapture.Core.Common.Geometry.Point? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 is null ? IntPtr.Zero : p0.Handle);
				// KeepAlive in the finally block below keeps the Point wrapper from being
				// collected while Java still uses its handle.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("b.(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='GestureListener']/method[@name='c' and count(parameter)=0]"
		[Register ("c", "()Z", "")]
		public unsafe bool C ()
		{
			// Calls Java method c with no arguments and returns its boolean unchanged.
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("c.()Z", this, null);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='GestureListener']/method[@name='d' and count(parameter)=0]"
		[Register ("d", "()Z", "")]
		public unsafe bool D ()
		{
			// Calls Java method d with no arguments and returns its boolean unchanged.
			return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("d.()Z", this, null);
		}

	}
}
