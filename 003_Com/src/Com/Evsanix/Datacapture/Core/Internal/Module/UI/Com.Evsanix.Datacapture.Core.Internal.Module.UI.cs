/*
 * Lets .NET code talk to Java classes in a UI package for gestures and hints, in both directions
 * across JNI. NativeGestureListenerInvoker forwards tap, double-tap and swipe calls from managed
 * code to a Java listener object. NativeGestureRecognizer is an abstract base: Java calls to
 * setGestureListener reach a static native callback, which finds the managed peer and runs its
 * override. NativeGestureRecognizerInvoker forwards the same call from managed code to a Java
 * object. The four enum wrappers read their constants from Java static fields, and each type keeps
 * its own static JniPeerMembers to look up classes and methods by JNI signature strings.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {
	/// <summary>
	/// Binds this managed type to the existing Java listener class name without emitting a Java
	/// callable wrapper. The runtime can then wrap any Java listener instance in this invoker when
	/// it needs a concrete managed object for the abstract base.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureListener", DoNotGenerateAcw=true)]
	internal class NativeGestureListenerInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureListener {
		/// <summary>
		/// Wraps an already existing Java reference. The transfer value decides whether this peer
		/// takes over the JNI reference or leaves the caller responsible for it; no Java object is
		/// created here.
		/// </summary>
		public NativeGestureListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Reports the invoker's own managed type as recorded in _members, so the runtime's
		/// dispatch checks for this peer see the invoker rather than the abstract base.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Created once per type and shared by every instance. It pairs the Java class name with
		/// the managed type and looks up method IDs from the "name.signature" strings used below,
		/// so a typo in those strings fails at call time, not at build time.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureListener", typeof (NativeGestureListenerInvoker));

		/// <summary>
		/// Hands the invoker's member table to the base class machinery, so InvokeAbstract calls
		/// below resolve methods against the listener's Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
			get { return _members; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeGestureListener']/method[@name='onDoubleTap' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("onDoubleTap", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", "GetOnDoubleTap_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public override unsafe bool OnDoubleTap (global::Evsanix.DataCapture.Core.Common.Geometry.Point? p0)
		{
			// Identifies the Java method as name plus JNI signature. "(L...Point;)Z" means one
			// Point object argument and a boolean result, and it must match the Java declaration
			// exactly.
			const string __id = "onDoubleTap.(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z";
			// The finally block is there so the argument stays reachable even when the Java call
			// throws.
			try {
				// One stack slot holds the single argument and is freed when the method returns,
				// so the pointer must not be stored anywhere.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null point becomes a null JNI reference, so Java receives null instead of
				// failing here. Otherwise the existing peer's handle is passed and no new Java
				// object is made.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Calls onDoubleTap through the Java object's virtual dispatch, so whichever Java
				// class implements the listener decides the boolean returned here.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				// Keeps p0 alive until Java has returned. Without it, the GC could collect p0
				// right after its handle was read and release the Java reference while the call
				// still uses it.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeGestureListener']/method[@name='onSwipeDown' and count(parameter)=0]"
		[Register ("onSwipeDown", "()Z", "GetOnSwipeDownHandler")]
		public override unsafe bool OnSwipeDown ()
		{
			// "()Z" is a call with no arguments that returns a boolean.
			const string __id = "onSwipeDown.()Z";
			// With no parameters there is nothing to pin, so the finally block is empty and the
			// argument pointer passed below is null.
			try {
				// Returns whatever the Java implementation of onSwipeDown reports, unchanged.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeGestureListener']/method[@name='onSwipeLeft' and count(parameter)=0]"
		[Register ("onSwipeLeft", "()Z", "GetOnSwipeLeftHandler")]
		public override unsafe bool OnSwipeLeft ()
		{
			// Same no-argument boolean shape as the other swipes; only the method name in the id
			// differs.
			const string __id = "onSwipeLeft.()Z";
			// A failed method lookup, for example after a renamed Java method, raises an exception
			// on this first call rather than returning false.
			try {
				// Passes null for the argument list because the signature declares none.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeGestureListener']/method[@name='onSwipeRight' and count(parameter)=0]"
		[Register ("onSwipeRight", "()Z", "GetOnSwipeRightHandler")]
		public override unsafe bool OnSwipeRight ()
		{
			// The id must change together with the Register attribute above if the Java method's
			// name or return type ever changes.
			const string __id = "onSwipeRight.()Z";
			// As with the other swipes, no object references cross JNI, so nothing needs
			// GC.KeepAlive.
			try {
				// Dispatches on the Java object behind this invoker and returns its boolean.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeGestureListener']/method[@name='onSwipeUp' and count(parameter)=0]"
		[Register ("onSwipeUp", "()Z", "GetOnSwipeUpHandler")]
		public override unsafe bool OnSwipeUp ()
		{
			// Last of the four swipe forwards; up, down, left and right each map to a separate
			// Java method with no payload.
			const string __id = "onSwipeUp.()Z";
			// The try/finally shape matches the methods that take arguments, even though its
			// finally is empty here.
			try {
				// Forwards to the Java implementation of onSwipeUp and returns its answer.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/interface[@name='NativeGestureListener']/method[@name='onTap' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Point']]"
		[Register ("onTap", "(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z", "GetOnTap_Lcom_evsanix_datacapture_core_common_geometry_Point_Handler")]
		public override unsafe bool OnTap (global::Evsanix.DataCapture.Core.Common.Geometry.Point? p0)
		{
			// Same signature shape as onDoubleTap: one Point in, boolean out.
			const string __id = "onTap.(Lcom/evsanix/datacapture/core/common/geometry/Point;)Z";
			// Guards the KeepAlive below so it runs on both normal return and exception.
			try {
				// Single-element argument buffer on the stack, valid only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes IntPtr.Zero for a null point, otherwise the handle of the existing Java
				// peer.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual dispatch on the Java listener; its result is returned without change.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				// Prevents the tap point's peer from being collected while Java still uses its
				// reference.
				global::System.GC.KeepAlive (p0);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureRecognizer']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureRecognizer", DoNotGenerateAcw=true)]
	public abstract class NativeGestureRecognizer : global::Java.Lang.Object {
		/// <summary>
		/// Raw class reference for the Java recognizer class, taken from _members, for code in this
		/// assembly that needs the class handle directly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table for the abstract recognizer, keyed to the managed NativeGestureRecognizer
		/// type; the invoker below keeps a separate one keyed to its own type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureRecognizer", typeof (NativeGestureRecognizer));

		/// <summary>
		/// Exposes the recognizer's member table to the Java.Lang.Object base so instance calls
		/// resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
			get { return _members; }
		}

		/// <summary>
		/// Class reference the runtime compares against in its dispatch checks for subclasses of
		/// this binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass for the same dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java recognizer. The invoker and managed subclasses use this when the
		/// Java object already exists.
		/// </summary>
		protected NativeGestureRecognizer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for the native callback. It is null until first requested and then held
		/// statically, which keeps the delegate alive for as long as Java may call it.
		/// </summary>
		static Delegate? cb_setGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on SetGestureListener. The runtime calls it when
		/// registering native methods for a managed subclass, so Java calls to setGestureListener
		/// land in the n_ method below.
		/// </summary>
		static Delegate GetSetGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_Handler ()
		{
			// Creates the delegate lazily on first request and reuses it afterwards.
			if (cb_setGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_ == null)
				cb_setGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_);
			// Returns the cached delegate, so every registration shares one instance.
			return cb_setGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_;
		}

		/// <summary>
		/// Entry point Java reaches through JNI. It receives the JNI environment, the Java
		/// recognizer's reference and the two argument references.
		/// </summary>
		static void n_SetGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Finds, or creates, the managed peer for the Java object. DoNotTransfer is used
			// because these references belong to the JNI call and are freed by it.
			NativeGestureRecognizer __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureRecognizer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// A null listener from Java arrives as null. The ! on the call below only silences
			// nullable analysis, so overrides must accept null.
			Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureListener? p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The set arrives as a plain java.util.EnumSet, and nothing here checks which enum its
			// elements belong to.
			Java.Util.EnumSet? p1 = global::Java.Lang.Object.GetObject<Java.Util.EnumSet> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Virtual call, so the managed subclass's override runs when Java calls
			// setGestureListener on its counterpart object.
			__this.SetGestureListener (p0!, p1!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureRecognizer']/method[@name='setGestureListener' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeGestureListener'] and parameter[2][@type='java.util.EnumSet']]"
		[Register ("setGestureListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureListener;Ljava/util/EnumSet;)V", "GetSetGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_Handler")]
		public abstract void SetGestureListener (Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureListener? p0, Java.Util.EnumSet? p1);

		/// <summary>
		/// Default constructor for managed subclasses. It creates the matching Java object unless
		/// one already exists.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification="Subclass ctor is guaranteed to exist by ConditionalWeakTable.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification="IL3050 suppressed")]
		[Register (".ctor", "()V", "")]
		public unsafe NativeGestureRecognizer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When Java created the object first and the runtime is now building its managed peer,
			// the handle is already set. Returning here avoids creating a second Java object.
			if (base.Handle != IntPtr.Zero)
				return;

			// "()V" selects the Java no-argument constructor.
			const string __id = "()V";
			// Passing GetType() lets a managed subclass get an instance of its own Java
			// counterpart class rather than the recognizer class itself.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Takes ownership of the returned local reference; the peer keeps its own reference
			// from here on. This must happen before FinishCreateInstance so the constructor step
			// targets this handle.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes Java-side construction for the object started above, now that the peer is
			// registered.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureRecognizer", DoNotGenerateAcw=true)]
	internal class NativeGestureRecognizerInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureRecognizer {
		/// <summary>
		/// Wraps an existing Java recognizer reference with the given ownership.
		/// </summary>
		public NativeGestureRecognizerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

	/// <summary>
	/// Own member table, keyed to the invoker type, so ManagedPeerType reports the invoker rather
	/// than the abstract base.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureRecognizer", typeof (NativeGestureRecognizerInvoker));

		/// <summary>
		/// Routes the base class machinery to the invoker's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker type for the runtime's dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureRecognizer']/method[@name='setGestureListener' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeGestureListener'] and parameter[2][@type='java.util.EnumSet']]"
		[Register ("setGestureListener", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureListener;Ljava/util/EnumSet;)V", "GetSetGestureListener_Lcom_evsanix_datacapture_core_internal_module_ui_NativeGestureListener_Ljava_util_EnumSet_Handler")]
		public override unsafe void SetGestureListener (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureListener? p0, global::Java.Util.EnumSet? p1)
		{
			// Two object arguments, listener then EnumSet, and no result ("V").
			const string __id = "setGestureListener.(Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureListener;Ljava/util/EnumSet;)V";
			try {
				// Two stack slots, one per argument, in the order of the JNI signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null listener is sent as a null reference, which lets a caller pass null to
				// Java.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The EnumSet is passed by handle too; null again becomes IntPtr.Zero.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Virtual dispatch on the wrapped Java object, so its own Java implementation
				// runs; nothing is returned.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener's peer alive until Java has finished with its reference.
				global::System.GC.KeepAlive (p0);
				// Same for the set; both calls sit in finally so they run even if Java throws.
				global::System.GC.KeepAlive (p1);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureType", DoNotGenerateAcw=true)]
	public sealed class NativeGestureType : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/field[@name='DOUBLE_TAP']"
		[Register ("DOUBLE_TAP")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType DoubleTap {
			// Each read performs a JNI static field lookup on the Java enum class; keep the result
			// in a local variable when it is used repeatedly.
			get {
				// The field id is the constant's name plus the enum's type descriptor.
				// TransferLocalRef hands the returned local reference to the wrapper, and the !
				// assumes the Java field is never null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType> (_members.StaticFields.GetObjectValue ("DOUBLE_TAP.Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/field[@name='SWIPE_DOWN']"
		[Register ("SWIPE_DOWN")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType SwipeDown {
			// Reads SWIPE_DOWN from the Java enum on each access, like the other constants.
			get {
				// Ownership of the field value's local reference passes to the returned wrapper,
				// so there is no separate delete.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType> (_members.StaticFields.GetObjectValue ("SWIPE_DOWN.Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/field[@name='SWIPE_LEFT']"
		[Register ("SWIPE_LEFT")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType SwipeLeft {
			// Constant name and type descriptor must match the Java field exactly, or the lookup
			// fails when the property is read.
			get {
				// Same lookup and wrap as the other constants, only the field name differs.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType> (_members.StaticFields.GetObjectValue ("SWIPE_LEFT.Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/field[@name='SWIPE_RIGHT']"
		[Register ("SWIPE_RIGHT")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType SwipeRight {
			// Reads SWIPE_RIGHT from the Java enum class.
			get {
				// The returned object wraps the Java enum constant itself, not a managed copy of
				// it.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType> (_members.StaticFields.GetObjectValue ("SWIPE_RIGHT.Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/field[@name='SWIPE_UP']"
		[Register ("SWIPE_UP")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType SwipeUp {
			// Reads SWIPE_UP from the Java enum class.
			get {
				// Same field-read pattern; the ! assumes Java always returns a constant.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType> (_members.StaticFields.GetObjectValue ("SWIPE_UP.Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/field[@name='TAP']"
		[Register ("TAP")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType Tap {
			// Reads TAP from the Java enum class.
			get {
				// TransferLocalRef lets the wrapper take over the local reference from the static
				// field read.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType> (_members.StaticFields.GetObjectValue ("TAP.Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}


		/// <summary>
		/// Class reference for the Java gesture-type enum, resolved through _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// One member table for the enum, used by the static field reads and the static valueOf and
		/// values calls.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeGestureType", typeof (NativeGestureType));

		/// <summary>
		/// Exposes the enum's member table to the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
			get { return _members; }
		}

		/// <summary>
		/// Class reference used by the runtime's dispatch checks for this enum binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so managed code cannot make new enum values. Instances only come from wrapping
		/// handles that Java returns.
		/// </summary>
		internal NativeGestureType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType ValueOf (string? name)
		{
			// Static valueOf taking a Java String and returning the enum type.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;";
			// Converts the managed string into a new Java string local reference that this method
			// must delete.
			IntPtr native_name = JNIEnv.NewString (name);
			// The finally below frees the Java string even if valueOf throws.
			try {
				// One slot for the string argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the Java string reference as the only argument.
				__args [0] = new JniArgumentValue (native_name);
				// Static call, so no instance is needed. Java's Enum.valueOf matches names exactly
				// and throws for unknown names, and that surfaces here as an exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Example: ValueOf("TAP") gives the constant Tap also returns, but ValueOf("Tap")
				// fails because the Java constant names are upper case, unlike the managed
				// property names.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Deletes the string's local reference, since local references pile up until the
				// JNI frame ends.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeGestureType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType[] Values ()
		{
			// Static values() with no arguments, returning an array of the enum.
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeGestureType;";
				// Java's values() returns a new array of the constants in declaration order.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the Java array into a managed array of wrappers and releases the array
				// reference. Changing the managed array does not affect Java.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeGestureType));
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintAlignment']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment", DoNotGenerateAcw=true)]
	public sealed class NativeHintAlignment : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintAlignment']/field[@name='CENTER']"
		[Register ("CENTER")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment Center {
			// Reads CENTER from the Java alignment enum on each access.
			get {
				// The wrapper takes over the field read's local reference; the ! assumes the
				// constant is present.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment> (_members.StaticFields.GetObjectValue ("CENTER.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintAlignment']/field[@name='END']"
		[Register ("END")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment End {
			// Reads END from the Java alignment enum.
			get {
				// Same lookup pattern; the name and descriptor must match the Java field.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment> (_members.StaticFields.GetObjectValue ("END.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintAlignment']/field[@name='START']"
		[Register ("START")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment Start {
			// Reads START from the Java alignment enum.
			get {
				// Returns a wrapper around the Java constant, not a managed value.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment> (_members.StaticFields.GetObjectValue ("START.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}


		/// <summary>
		/// Class reference for the Java alignment enum.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table for the alignment enum, shared by its field reads and static methods.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment", typeof (NativeHintAlignment));

		/// <summary>
		/// Gives the base class this enum's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
			get { return _members; }
		}

		/// <summary>
		/// Class reference for dispatch checks on this binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so alignment values come only from Java.
		/// </summary>
		internal NativeHintAlignment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintAlignment']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment ValueOf (string? name)
		{
			// valueOf for the alignment enum: String in, NativeHintAlignment out.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;";
			// Java string local reference, deleted in the finally below.
			IntPtr native_name = JNIEnv.NewString (name);
			// Makes sure the string reference is released on every path.
			try {
				// One stack slot for the name.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the Java string to valueOf.
				__args [0] = new JniArgumentValue (native_name);
				// Example: "CENTER" resolves to Center, while a name Java does not declare makes
				// valueOf throw.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant and takes over its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Frees the argument string's local reference.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintAlignment']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment[] Values ()
		{
			// values() for the alignment enum.
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintAlignment;";
				// Static call returning a new Java array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the Java array into a managed array in declaration order.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintAlignment));
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintCornerStyle']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle", DoNotGenerateAcw=true)]
	public sealed class NativeHintCornerStyle : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintCornerStyle']/field[@name='ROUNDED']"
		[Register ("ROUNDED")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle Rounded {
			// Reads ROUNDED from the Java corner-style enum.
			get {
				// Wrapper takes over the local reference from the static field read.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle> (_members.StaticFields.GetObjectValue ("ROUNDED.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintCornerStyle']/field[@name='SQUARE']"
		[Register ("SQUARE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle Square {
			// Reads SQUARE from the Java corner-style enum.
			get {
				// Same lookup; the ! assumes the field is never null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle> (_members.StaticFields.GetObjectValue ("SQUARE.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}


		/// <summary>
		/// Class reference for the corner-style enum.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table for the corner-style enum.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle", typeof (NativeHintCornerStyle));

		/// <summary>
		/// Supplies the member table to the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
			get { return _members; }
		}

		/// <summary>
		/// Class reference for dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type for dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so corner styles come only from Java.
		/// </summary>
		internal NativeHintCornerStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintCornerStyle']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle ValueOf (string? name)
		{
			// valueOf for the corner-style enum.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle;";
			// Converts the name to a Java string that must be deleted afterwards.
			IntPtr native_name = JNIEnv.NewString (name);
			// Guarantees that deletion.
			try {
				// Single argument slot.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the string reference.
				__args [0] = new JniArgumentValue (native_name);
				// Example: "SQUARE" resolves to Square; "square" throws because the names are
				// case-sensitive.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the result and takes its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Releases the argument string.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintCornerStyle']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle[] Values ()
		{
			// values() for the corner-style enum.
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintCornerStyle;";
				// Java returns a new array of the constants.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts it to a managed array and releases the Java array reference.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintCornerStyle));
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintFont']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeHintFont", DoNotGenerateAcw=true)]
	public sealed class NativeHintFont : global::Java.Lang.Enum {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintFont']/field[@name='BODY']"
		[Register ("BODY")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont Body {
			// Reads BODY from the Java font enum.
			get {
				// Wrapper takes over the field's local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont> (_members.StaticFields.GetObjectValue ("BODY.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintFont;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintFont']/field[@name='FOOTNOTE']"
		[Register ("FOOTNOTE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont Footnote {
			// Reads FOOTNOTE from the Java font enum.
			get {
				// Same lookup pattern as BODY; only the field name differs.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont> (_members.StaticFields.GetObjectValue ("FOOTNOTE.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintFont;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}


		/// <summary>
		/// Class reference for the font enum.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table for the font enum.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeHintFont", typeof (NativeHintFont));

		/// <summary>
		/// Supplies it to the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
			get { return _members; }
		}

		/// <summary>
		/// Class reference for dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type for dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2111+IL2112", Justification="UnconditionalSuppressMessage")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so fonts come only from Java.
		/// </summary>
		internal NativeHintFont (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintFont']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintFont;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont ValueOf (string? name)
		{
			// valueOf for the font enum.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintFont;";
			// Java string for the name, deleted in the finally below.
			IntPtr native_name = JNIEnv.NewString (name);
			// Ensures the cleanup runs.
			try {
				// One argument slot.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the name reference.
				__args [0] = new JniArgumentValue (native_name);
				// Example: "BODY" resolves to Body; an empty or unknown name makes valueOf throw.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant and takes its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Releases the argument string.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintFont']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintFont;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont[] Values ()
		{
			// values() for the font enum.
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintFont;";
				// Static call returning a new Java array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the constants into a managed array in Java declaration order.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintFont));
		}

	}
}
