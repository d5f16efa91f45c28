/*
 * Lets Java and C# share two objects across JNI: a geometry with a nullable frame size and view
 * size, and a listener that declares no members of its own. Each abstract class keeps one static
 * JniPeerMembers table for its Java class. When Java calls a getter or setter on an object backed
 * by a C# subclass, the static n_ callbacks route the call to that subclass's property overrides.
 * The Invoker classes go the other way: their overrides call the Java methods of an existing Java
 * object. Each callback delegate is built on first request and then reused.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video {
	/// <summary>
	/// The Register name is the JNI class this peer binds to, and DoNotGenerateAcw marks that Java
	/// class as already existing, so no Java wrapper class is produced for this C# type.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometry", DoNotGenerateAcw=true)]
	public abstract class NativeVideoGeometry : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class and method lookups for this type; class_ref, JniPeerMembers,
		/// ThresholdClass and Create-style calls all read through this one table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometry", typeof (NativeVideoGeometry));

		/// <summary>
		/// `new` hides the base class_ref so this returns the JNI class handle for the geometry
		/// type itself.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether this wrapper takes
		/// over the JNI reference or leaves it with the caller.
		/// </summary>
		protected NativeVideoGeometry (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Null until GetGetFrameSizeHandler first runs, then holds the delegate for every later
		/// getFrameSize call.
		/// </summary>
		static Delegate cb_getFrameSize;
#pragma warning disable 0169
		/// <summary>
		/// Named in the FrameSize getter's Register attribute. It builds the delegate around
		/// n_GetFrameSize once and returns the cached one on every later request.
		/// </summary>
		static Delegate GetGetFrameSizeHandler ()
		{
			if (cb_getFrameSize == null)
				cb_getFrameSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFrameSize);
			return cb_getFrameSize;
		}

		/// <summary>
		/// Finds the managed peer for the JNI `this` pointer and reads the subclass's FrameSize
		/// override. The Size2 goes back to Java as a handle.
		/// </summary>
		static IntPtr n_GetFrameSize (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the JNI reference owned by the calling frame, so the wrapper
			// must not delete it; the `!` only silences nullable analysis and adds no run-time
			// check.
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoGeometry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The handle is returned as a local reference, which JNI releases when the native call
			// returns to Java.
			return JNIEnv.ToLocalJniHandle (__this.FrameSize);
		}
#pragma warning restore 0169

		static Delegate cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_;
#pragma warning disable 0169
		static Delegate GetSetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler ()
		{
			if (cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ == null)
				cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_);
			return cb_setFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_;
		}

		/// <summary>
		/// Entry point for Java's setFrameSize: resolves the peer and the Size2 argument without
		/// taking ownership of either reference, then assigns the subclass's FrameSize.
		/// </summary>
		static void n_SetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoGeometry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The `!` does no run-time check, so whatever GetObject yields for the argument handle
			// is assigned to the property unchanged.
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.FrameSize = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for getViewSize, filled on first use like the FrameSize one.
		/// </summary>
		static Delegate cb_getViewSize;
#pragma warning disable 0169
		static Delegate GetGetViewSizeHandler ()
		{
			if (cb_getViewSize == null)
				cb_getViewSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetViewSize);
			return cb_getViewSize;
		}

		/// <summary>
		/// Same path as n_GetFrameSize, reading ViewSize instead.
		/// </summary>
		static IntPtr n_GetViewSize (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoGeometry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ViewSize);
		}
#pragma warning restore 0169

		static Delegate cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_;
#pragma warning disable 0169
		static Delegate GetSetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler ()
		{
			if (cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ == null)
				cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_);
			return cb_setViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_;
		}

		/// <summary>
		/// Same path as the FrameSize setter callback, writing ViewSize instead.
		/// </summary>
		static void n_SetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoGeometry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.ViewSize = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract and nullable, so storage belongs to the subclass. Each accessor's Register
		/// gives the Java name, the JNI signature and the handler method's name. That handler name
		/// must match the static method above exactly, or Java has nothing to bind to.
		/// </summary>
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.Size2? FrameSize {
			[global::Android.Runtime.Register ("getFrameSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetFrameSizeHandler")] get; [global::Android.Runtime.Register ("setFrameSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")] set;
		}

		/// <summary>
		/// Registered the same way as FrameSize, with its own getter and setter handlers.
		/// </summary>
		public abstract global::Evsanix.DataCapture.Core.Common.Geometry.Size2? ViewSize {
			[global::Android.Runtime.Register ("getViewSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetViewSizeHandler")] get; [global::Android.Runtime.Register ("setViewSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")] set;
		}

		/// <summary>
		/// Builds a new Java object for a C# instance; derived C# types reach this through their
		/// own constructors.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeVideoGeometry () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object is attached, so a second one is not
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance is given GetType(), so the Java object matches the runtime
				// C# type rather than this abstract base. SetHandle then takes ownership of the
				// returned local reference. FinishCreateInstance completes creation against the
				// now-attached peer, so these three calls must stay in this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}

	/// <summary>
	/// Concrete type for wrapping a Java object whose declared type is the abstract geometry. Its
	/// property overrides call the Java methods instead of storing values.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometry", DoNotGenerateAcw=true)]
	internal class NativeVideoGeometryInvoker : NativeVideoGeometry {
		/// <summary>
		/// Keyed to the invoker type, so its method lookups are separate from the abstract class's
		/// table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometry", typeof (NativeVideoGeometryInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java handle; transfer says whether this wrapper takes ownership of it.
		/// </summary>
		public NativeVideoGeometryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Size2?  FrameSize {
			[global::Android.Runtime.Register ("getFrameSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetFrameSizeHandler")] get {
				const string __id = "getFrameSize.()Lcom/evsanix/datacapture/core/common/geometry/Size2;";

				// Looks up getFrameSize by the name-plus-signature key in __id and calls it on the
				// wrapped Java object.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper, so it is
				// freed once instead of leaking per call.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setFrameSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetFrameSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")] set {
				const string __id = "setFrameSize.(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent to Java as IntPtr.Zero, which is a JNI null reference.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Keeps value reachable until Java has returned, so its raw handle stays valid
					// for the whole call.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Same forward-to-Java pattern as FrameSize, using the getViewSize and setViewSize keys.
		/// </summary>
		public override unsafe global::Evsanix.DataCapture.Core.Common.Geometry.Size2?  ViewSize {
			[global::Android.Runtime.Register ("getViewSize", "()Lcom/evsanix/datacapture/core/common/geometry/Size2;", "GetGetViewSizeHandler")] get {
				const string __id = "getViewSize.()Lcom/evsanix/datacapture/core/common/geometry/Size2;";

				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setViewSize", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V", "GetSetViewSize_Lcom_evsanix_datacapture_core_common_geometry_Size2_Handler")] set {
				const string __id = "setViewSize.(Lcom/evsanix/datacapture/core/common/geometry/Size2;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (value);
				}
			}
		}
	}

	/// <summary>
	/// Abstract peer for the Java listener type. It declares no methods here, only peer lookup and
	/// constructors, so an instance is a typed reference that C# can hold and pass back to Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometryListener", DoNotGenerateAcw=true)]
	public abstract class NativeVideoGeometryListener : global::Java.Lang.Object {
		/// <summary>
		/// Its own lookup table, keyed to the listener's Java class name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometryListener", typeof (NativeVideoGeometryListener));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java listener; transfer sets who owns the reference.
		/// </summary>
		protected NativeVideoGeometryListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeVideoGeometryListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java creation when a handle is already attached; otherwise it follows the same
			// three-step order as the geometry constructor.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}

	/// <summary>
	/// Concrete wrapper for Java listener objects whose declared type is the abstract listener; it
	/// adds nothing beyond its own lookup table.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometryListener", DoNotGenerateAcw=true)]
	internal class NativeVideoGeometryListenerInvoker : NativeVideoGeometryListener {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometryListener", typeof (NativeVideoGeometryListenerInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public NativeVideoGeometryListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
