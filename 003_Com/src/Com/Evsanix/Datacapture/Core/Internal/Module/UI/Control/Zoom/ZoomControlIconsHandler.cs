/*
 * Wraps an existing Java class so managed code can call it over JNI, with every call routed
 * through one shared static _members table that resolves the class and method IDs from the
 * signature strings. Instances are either created here through the Java no-argument or int
 * constructor, or wrap a Java reference handed in from elsewhere. Methods A to D each come as a
 * pair: one returns an Android Bitmap and the other passes a Bitmap to Java. E to H only return a
 * Bitmap, and one overload of A takes a ZoomSwitchControl.ZoomState plus a bool and returns a
 * Bitmap.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Control.Zoom {
	/// <summary>
	/// The Register attribute ties this type to the named Java class. DoNotGenerateAcw means no
	/// Android callable wrapper is produced, so this type only wraps the existing Java class and
	/// cannot be instantiated from the Java side as a managed subclass.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/control/zoom/ZoomControlIconsHandler", DoNotGenerateAcw=true)]
	public sealed class ZoomControlIconsHandler : global::Java.Lang.Object {
		/// <summary>
		/// Hides the base member and returns the JNI class handle held by _members. The handle
		/// belongs to _members, so callers must not delete it.
		/// </summary>
		internal new static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The base Java.Lang.Object uses this table to resolve members, so all instance calls go
		/// through the single static _members.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base class compares the runtime type and class against these two threshold values
		/// when choosing between virtual and nonvirtual dispatch.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java reference already exists, such as a returned object. The transfer value
		/// decides whether this wrapper takes ownership of that reference or only borrows it.
		/// </summary>
		internal ZoomControlIconsHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static, so it is built once per type and shared by every instance. Method IDs it looks
		/// up by signature string are cached after the first call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/control/zoom/ZoomControlIconsHandler", typeof (ZoomControlIconsHandler));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/constructor[@name='ZoomControlIconsHandler' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ZoomControlIconsHandler () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the ()V constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the local reference to this wrapper, which keeps its own
			// reference. The handle must be set before FinishCreateInstance so that this refers to
			// the new Java object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor body on the object allocated above.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/constructor[@name='ZoomControlIconsHandler' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register (".ctor", "(I)V", "")]
		public unsafe ZoomControlIconsHandler (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A single stack slot holds the int argument. Because it is stack-allocated it needs
			// no cleanup, but it is only valid inside this constructor.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap A ()
		{
			global::Android.Graphics.Bitmap __result;
			// The nonvirtual call invokes exactly this class's Java method; the class is sealed,
			// so there are no overrides. GetObject wraps the returned local reference and takes
			// ownership of it, and a null Java result comes back as null.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("a.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='a' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("a", "(Landroid/graphics/Bitmap;)V", "")]
		public unsafe void A (global::Android.Graphics.Bitmap? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Bitmap is sent as IntPtr.Zero, so the Java method receives null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("a.(Landroid/graphics/Bitmap;)V", this, __args);
			} finally {
				// Keeps p0 reachable until the JNI call has returned. Without it, the wrapper
				// could be collected and its handle released while Java is still using it.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='a' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.ui.control.ZoomSwitchControl.ZoomState'] and parameter[2][@type='boolean']]"
		[Register ("a", "(Lcom/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState;Z)Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap A (global::Evsanix.DataCapture.Core.UI.Control.ZoomSwitchControl.ZoomState? p0, bool p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The ZoomState is passed by its JNI handle, and null maps to a Java null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The bool is marshalled as a JNI boolean.
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("a.(Lcom/evsanix/datacapture/core/ui/control/ZoomSwitchControl$ZoomState;Z)Landroid/graphics/Bitmap;", this, __args);
				// Returning inside the try still runs the finally block, so p0 stays alive until
				// the result has been wrapped.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only p0 needs KeepAlive, because the bool is copied into the argument slot.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='b' and count(parameter)=0]"
		[Register ("b", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap B ()
		{
			global::Android.Graphics.Bitmap __result;
			// Same pattern as A(). It calls Java method b with no arguments and wraps the Bitmap
			// it returns.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("b.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='b' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("b", "(Landroid/graphics/Bitmap;)V", "")]
		public unsafe void B (global::Android.Graphics.Bitmap? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passes the Bitmap handle, or null, to Java method b. Nothing is returned, so any
				// effect stays on the Java side.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("b.(Landroid/graphics/Bitmap;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='c' and count(parameter)=0]"
		[Register ("c", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap C ()
		{
			global::Android.Graphics.Bitmap __result;
			// Forwards to Java method c with no arguments and gives the caller ownership of the
			// returned wrapper.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("c.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='c' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("c", "(Landroid/graphics/Bitmap;)V", "")]
		public unsafe void C (global::Android.Graphics.Bitmap? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Sends p0 to Java method c. The finally block below protects p0 for the length of
				// the call.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("c.(Landroid/graphics/Bitmap;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='d' and count(parameter)=0]"
		[Register ("d", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap D ()
		{
			global::Android.Graphics.Bitmap __result;
			// Calls Java method d with no arguments. A null return from Java becomes null here.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("d.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='d' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("d", "(Landroid/graphics/Bitmap;)V", "")]
		public unsafe void D (global::Android.Graphics.Bitmap? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passes the Bitmap to Java method d, using the same null-to-IntPtr.Zero rule as
				// the other setters.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("d.(Landroid/graphics/Bitmap;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='e' and count(parameter)=0]"
		[Register ("e", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap E ()
		{
			global::Android.Graphics.Bitmap __result;
			// Getter with no matching setter. It calls Java method e and wraps the returned
			// reference.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("e.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='f' and count(parameter)=0]"
		[Register ("f", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap F ()
		{
			global::Android.Graphics.Bitmap __result;
			// Calls Java method f. The local reference is owned by the returned wrapper, not
			// released here.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("f.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='g' and count(parameter)=0]"
		[Register ("g", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap G ()
		{
			global::Android.Graphics.Bitmap __result;
			// Calls Java method g through the cached method ID in _members.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("g.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.zoom']/class[@name='ZoomControlIconsHandler']/method[@name='h' and count(parameter)=0]"
		[Register ("h", "()Landroid/graphics/Bitmap;", "")]
		public unsafe global::Android.Graphics.Bitmap H ()
		{
			global::Android.Graphics.Bitmap __result;
			// Calls Java method h and returns the wrapped Bitmap, or null if Java returned null.
			__result = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("h.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __result;
		}

	}
}
#pragma warning restore 1591
