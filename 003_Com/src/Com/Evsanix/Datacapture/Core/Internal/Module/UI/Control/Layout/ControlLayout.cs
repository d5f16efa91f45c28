/*
 * Wraps a Java `FrameLayout` subclass for .NET, forwarding each member through JNI to a Java
 * method or static field named by a name-and-signature string. All calls resolve through the
 * shared static `_members` table, bound to the Java class path. Instances come only from an
 * existing Java reference via the internal constructor. Object arguments travel as JNI handles,
 * with null sent as `IntPtr.Zero`, and stay reachable until the call returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Common.Geometry;
using Evsanix.DataCapture.Core.UI.Control;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Control.Layout {

	/// <summary>
	///   <para>FrameLayout that contains the Control views.</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/control/layout/ControlLayout", DoNotGenerateAcw=true)]
	public sealed class ControlLayout : global::Android.Widget.FrameLayout {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.control.layout']/class[@name='ControlLayout']/field[@name='F']"
		[Register ("f")]
		public static int F {
			get {
				// Reads the Java static int field `f` on every access, with no caching; `"f.I"`
				// pairs the field name with the JNI type code for int.
				return _members.StaticFields.GetInt32Value ("f.I");
			}
		}

		internal static IntPtr class_ref {
			get {
				// Returns the JNI class handle resolved by `_members`.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the Java class this wrapper binds, taken from `_members`, as `ThresholdType`
			// does for the managed type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; `transfer` decides whether the wrapper takes ownership of
		/// `javaReference` or only borrows it.
		/// </summary>
		internal ControlLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("a", "(Lcom/evsanix/datacapture/core/ui/control/Control;)V", "")]
		public unsafe void A (global::Evsanix.DataCapture.Core.UI.Control.IControl p0)
		{
			const string __id = "a.(Lcom/evsanix/datacapture/core/ui/control/Control;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast throws if `p0` is not a `Java.Lang.Object`; a null `p0` becomes
				// `IntPtr.Zero`, which Java receives as null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
				// A nonvirtual call always runs this class's own Java method, never a Java
				// override.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps `p0`, and so its handle, from being collected before the JNI call
				// completes.
				GC.KeepAlive (p0);
			}
		}

		[Register ("a", "(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/common/geometry/Anchor;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
		public unsafe void A (global::Evsanix.DataCapture.Core.UI.Control.IControl p0, global::Evsanix.DataCapture.Core.Common.Geometry.Anchor p1, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit p2)
		{
			const string __id = "a.(Lcom/evsanix/datacapture/core/ui/control/Control;Lcom/evsanix/datacapture/core/common/geometry/Anchor;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
			try {
				// Slot order must match the signature string: `Control`, then `Anchor`, then
				// `PointWithUnit`.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) p1)?.Handle ?? IntPtr.Zero);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) p2)?.Handle ?? IntPtr.Zero);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		[Register ("d", "()Ljava/util/Collection;", "")]
		public unsafe global::System.Collections.Generic.ICollection<global::Evsanix.DataCapture.Core.UI.Control.IControl> D ()
		{
			const string __id = "d.()Ljava/util/Collection;";

			// The returned local reference is handed over with `TransferLocalRef`, so the
			// collection wrapper owns and frees it; elements are exposed as `IControl`.
			return Android.Runtime.JavaCollection<global::Evsanix.DataCapture.Core.UI.Control.IControl>.FromJniHandle (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("e", "()V", "")]
		public unsafe void E ()
		{
			const string __id = "e.()V";
			// Takes no arguments, so null is passed instead of an argument array.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Built once per type; the class path must equal the one in the `Register` attribute, or
		/// lookups fail.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/control/layout/ControlLayout", typeof (ControlLayout));
	}
}
