/*
 * Exposes three Java viewfinder classes, one Java interface and two Java enums as .NET types, so
 * managed code can drive them through JNI. Each type holds a static JniPeerMembers table keyed by
 * its Java class name. Each property or method looks up its Java member in that table by name and
 * JNI signature and passes its arguments as a JNI argument array. Any returned reference is turned
 * into a .NET wrapper or string. Objects passed in cross as raw Java handles, so each such call
 * keeps the managed argument alive until the Java call returns. IViewfinderInvoker serves Java
 * objects that are reached only through the interface, and does its own method lookups against a
 * global reference to each object's runtime class.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Viewfinder
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/viewfinder/CombinedViewfinder", DoNotGenerateAcw=true)]
	public sealed class CombinedViewfinder : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder {

		/// <summary>
		/// Public way to get a new instance, since the parameterless constructor is internal; each
		/// call creates a separate Java object.
		/// </summary>
		public static global::Evsanix.DataCapture.Core.UI.Viewfinder.CombinedViewfinder Create ()
		{
			return new global::Evsanix.DataCapture.Core.UI.Viewfinder.CombinedViewfinder ();
		}

		/// <summary>
		/// One table shared by all instances, keyed by the Java class name; every instance call
		/// below finds its Java method here by name and signature, and the table caches what it has
		/// looked up.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/CombinedViewfinder", typeof (CombinedViewfinder));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared table, for internal code that
		/// needs the class object itself rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Handing the shared table to the Java.Lang.Object base makes the base class's own member
		/// calls use the same class and lookups as this type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the base class which Java class and managed type
		/// these bindings describe; Java.Interop uses the pair when deciding how to dispatch calls
		/// made on an instance.
		/// </summary>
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
		/// Wraps an existing Java object instead of creating one; transfer says whether this
		/// wrapper takes over the given reference and releases it later, which is how GetObject
		/// turns a returned reference into this type.
		/// </summary>
		internal CombinedViewfinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/constructor[@name='CombinedViewfinder' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		internal unsafe CombinedViewfinder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given no handle, so a non-zero Handle here means a Java
			// peer is already attached; creating another Java object would leave one wrapper with
			// two Java objects.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference reference;
			// StartCreateInstance makes the Java object for the "()V" constructor, SetHandle binds
			// its local reference to this wrapper, which owns it from then on, and
			// FinishCreateInstance completes construction on the bound instance, so the three
			// steps must keep this order.
			reference = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/constructor[@name='CombinedViewfinder' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.ui.viewfinder.NativeCombinedViewfinder']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;)V", "")]
		internal unsafe CombinedViewfinder (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder impl) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Passing impl makes the Java object wrap an existing native implementation object
			// rather than building its own.
			const string __id = "(Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;)V";

			if (Handle != IntPtr.Zero)
				return;

			// The try/finally exists only so that the KeepAlive below runs even when the Java
			// constructor throws.
			try {
				// stackalloc keeps the one-slot argument array on the stack, so nothing is
				// heap-allocated and the array vanishes when the constructor returns; it is why
				// the constructor is marked unsafe.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null impl becomes IntPtr.Zero, which JNI delivers as a Java null; a non-null
				// one must be a Java.Lang.Object, since only its raw handle is sent.
				__args [0] = new JniArgumentValue ((impl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
				global::Java.Interop.JniObjectReference reference;
				reference = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				// The same signature string goes to both the start and finish calls, so both refer
				// to the same Java constructor.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only impl's raw handle is in the argument array, so without this the garbage
				// collector could finalize impl and release that handle while the Java constructor
				// is still using it.
				global::System.GC.KeepAlive (impl);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/method[@name='_impl' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_impl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;", "")]
		internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder _impl ()
		{
			// The id joins the Java method name to its JNI signature; the member table uses it as
			// the key to find and cache the method ID.
			const string __id = "_impl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeCombinedViewfinder;";
			// The call always goes through the instance's virtual dispatch and yields a local
			// reference to the Java result.
			global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// TransferLocalRef gives the local reference to GetObject, which returns the wrapper
			// already bound to that Java object or makes a new one, and frees the local reference;
			// a Java null comes back as null despite the non-null return type, because the
			// trailing ! only silences the compiler.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeCombinedViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/method[@name='_viewfinderImpl' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_viewfinderImpl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder _viewfinderImpl ()
		{
			// Same lookup, call and wrap steps as _impl, but the result is typed as
			// NativeViewfinder and the method is public.
			const string __id = "_viewfinderImpl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;";
			global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/method[@name='addViewfinder' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.viewfinder.Viewfinder']]"
		[global::Android.Runtime.Register ("addViewfinder", "(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V", "")]
		public unsafe void AddViewfinder (global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder viewfinder)
		{
			// Passing one viewfinder selects the single-argument Java addViewfinder; the overload
			// below also takes a point.
			const string __id = "addViewfinder.(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast means viewfinder must be a Java-backed object: an IViewfinder
				// implemented by a managed type that does not derive from Java.Lang.Object throws
				// InvalidCastException here, before any Java call; null is sent as a Java null.
				__args [0] = new JniArgumentValue ((viewfinder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
				// The call dispatches virtually and has no return value to wrap.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the argument reachable until the Java call returns, since only its raw
				// handle was handed over.
				global::System.GC.KeepAlive (viewfinder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/method[@name='addViewfinder' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.ui.viewfinder.Viewfinder'] and parameter[2][@type='com.evsanix.datacapture.core.common.geometry.PointWithUnit']]"
		[global::Android.Runtime.Register ("addViewfinder", "(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
		public unsafe void AddViewfinder (global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder viewfinder, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit pointOfInterest)
		{
			// For example AddViewfinder(v, null) puts v's handle in slot 0 and IntPtr.Zero in slot
			// 1, so the Java method receives a null point.
			const string __id = "addViewfinder.(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
			try {
				// Two slots, filled in the same order as the parameters appear in the signature
				// held in __id; swapping them would pass a point where a viewfinder is expected.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((viewfinder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
				__args [1] = new JniArgumentValue ((pointOfInterest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pointOfInterest).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both arguments contributed a raw handle, so both are kept alive until the call
				// is over.
				global::System.GC.KeepAlive (viewfinder);
				global::System.GC.KeepAlive (pointOfInterest);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/method[@name='removeAll' and count(parameter)=0]"
		[global::Android.Runtime.Register ("removeAll", "()V", "")]
		public unsafe void RemoveAll ()
		{
			// With no parameters, null is passed in place of an argument array.
			const string __id = "removeAll.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='CombinedViewfinder']/method[@name='removeViewfinder' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.ui.viewfinder.Viewfinder']]"
		[global::Android.Runtime.Register ("removeViewfinder", "(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V", "")]
		public unsafe void RemoveViewfinder (global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder viewfinder)
		{
			const string __id = "removeViewfinder.(Lcom/evsanix/datacapture/core/ui/viewfinder/Viewfinder;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same conversion rules as AddViewfinder: a Java null for null, and
				// InvalidCastException for a managed implementation that has no Java peer.
				__args [0] = new JniArgumentValue ((viewfinder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the argument's handle valid for the duration of the Java call.
				global::System.GC.KeepAlive (viewfinder);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/viewfinder/AimerViewfinder", DoNotGenerateAcw=true)]
	public sealed class AimerViewfinder : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder {
		/// <summary>
		/// Public way to get a new instance, since the parameterless constructor is internal; each
		/// call creates a separate Java object.
		/// </summary>
		public static global::Evsanix.DataCapture.Core.UI.Viewfinder.AimerViewfinder Create ()
		{
			return new global::Evsanix.DataCapture.Core.UI.Viewfinder.AimerViewfinder ();
		}

		/// <summary>
		/// A separate table keyed by this type's own Java class name; method IDs from another
		/// class's table would not apply to this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/AimerViewfinder", typeof (AimerViewfinder));

		/// <summary>
		/// Raw JNI handle of this Java class, read through the shared table.
		/// </summary>
		internal static IntPtr class_ref {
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
		/// Wraps an existing Java object; transfer decides whether this wrapper owns and later
		/// releases the reference.
		/// </summary>
		internal AimerViewfinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/constructor[@name='AimerViewfinder' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		internal unsafe AimerViewfinder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached, so no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference reference;
			// Create the Java object, bind its local reference to this wrapper, then finish
			// construction, keeping that order.
			reference = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='getDotColor' and count(parameter)=0]"
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='setDotColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int DotColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='getDotColor' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDotColor", "()I", "")] get {
				// Each read crosses JNI afresh; nothing is cached on the managed side, so a change
				// made from the Java side shows up on the next read.
				const string __id = "getDotColor.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='setDotColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setDotColor", "(I)V", "")] set {
				const string __id = "setDotColor.(I)V";
				// A value type carries no Java handle, so unlike the object-taking methods this
				// setter needs no KeepAlive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// No range check is made here: every int, negative values included, goes to the
				// Java setter unchanged as its one argument.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='getFrameColor' and count(parameter)=0]"
		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='setFrameColor' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe int FrameColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='getFrameColor' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFrameColor", "()I", "")] get {
				// Read from Java on every access, with the same no-caching behaviour as DotColor.
				const string __id = "getFrameColor.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='setFrameColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setFrameColor", "(I)V", "")] set {
				const string __id = "setFrameColor.(I)V";
				// Any int is passed through unchanged to the Java setter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='_impl' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_impl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder;", "")]
		internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder _impl ()
		{
			// Same call-and-wrap steps as the other _impl methods, typed here as
			// NativeAimerViewfinder.
			const string __id = "_impl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeAimerViewfinder;";
			global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// A Java null result comes back as null despite the non-null return type.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeAimerViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='AimerViewfinder']/method[@name='_viewfinderImpl' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_viewfinderImpl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder _viewfinderImpl ()
		{
			// Same pattern as _impl, typed as NativeViewfinder.
			const string __id = "_viewfinderImpl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;";
			global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderAnimation']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderAnimation", DoNotGenerateAcw=true)]
	public sealed class RectangularViewfinderAnimation : global::Java.Lang.Object {

		/// <summary>
		/// Public read-only view of the internal IsLooping; each read is a new JNI call, and the
		/// flag is only ever set through the constructor, since no setter exists.
		/// </summary>
		public bool Looping {
			get { return IsLooping; }
		}

		/// <summary>
		/// This type's own member table, keyed by its Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderAnimation", typeof (RectangularViewfinderAnimation));

		/// <summary>
		/// Raw handle of the Java class, exposed internally.
		/// </summary>
		internal static IntPtr class_ref {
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
		/// Wraps an existing Java object; transfer decides who releases the reference.
		/// </summary>
		internal RectangularViewfinderAnimation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderAnimation']/constructor[@name='RectangularViewfinderAnimation' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Z)V", "")]
		public unsafe RectangularViewfinderAnimation (bool looping) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java peer is already attached, so one wrapper never gets two
			// Java objects.
			if (Handle != IntPtr.Zero)
				return;

			// One slot for the boolean, stored as a JNI boolean value.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (looping);
			global::Java.Interop.JniObjectReference reference;
			// "(Z)V" picks the Java constructor that takes one boolean; start and finish must use
			// the same signature so they refer to the same constructor.
			reference = _members.InstanceMethods.StartCreateInstance ("(Z)V", ((object) this).GetType (), __args);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderAnimation']/method[@name='isLooping' and count(parameter)=0]"
		internal unsafe bool IsLooping {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderAnimation']/method[@name='isLooping' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isLooping", "()Z", "")] get {
				// Kept internal so managed callers read the flag through Looping.
				const string __id = "isLooping.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderAnimation']/method[@name='_impl' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_impl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinderAnimation;", "")]
		internal unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeRectangularViewfinderAnimation _impl ()
		{
			// Same call-and-wrap steps as the other _impl methods, typed as
			// NativeRectangularViewfinderAnimation.
			const string __id = "_impl.()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeRectangularViewfinderAnimation;";
			global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeRectangularViewfinderAnimation> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderAnimation']/method[@name='toJson' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toJson", "()Ljava/lang/String;", "")]
		public unsafe string? ToJson ()
		{
			// The Java method returns a string, so the result is converted rather than wrapped.
			const string __id = "toJson.()Ljava/lang/String;";
			global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// GetString copies the Java string into a .NET string and frees the local reference; a
			// Java null gives a .NET null, which is why the return type is string?.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/interface[@name='Viewfinder']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/viewfinder/Viewfinder", DoNotGenerateAcw=true)]
	internal class IViewfinderInvoker : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder {
		/// <summary>
		/// Keyed by the interface's Java name, so java_class_ref is the interface class; here it is
		/// used only for the type check in Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/Viewfinder", typeof (IViewfinderInvoker));

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, not the interface; method
		/// IDs are looked up against it. It is created in the constructor and released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Handle of the interface class, read through the shared table.
		/// </summary>
		static IntPtr java_class_ref {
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
			// Reports the wrapped object's own class rather than the interface, matching where
			// this invoker finds its methods.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed IViewfinder for a handle, reusing a wrapper already bound to that
		/// Java object; transfer decides who releases the handle.
		/// </summary>
		public static global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder> (handle, transfer)!;
		}

		/// <summary>
		/// Called inside the base constructor's argument list, so the type check runs before the
		/// base class takes the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// For example, a handle to a Java object whose class does not implement the interface
			// throws InvalidCastException, naming that object's class and the interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.ui.viewfinder.Viewfinder"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The global class reference is released once, and zeroing it makes a repeated Dispose
			// skip the delete; the base then releases the object handle itself.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first, so a handle of the wrong type never gets bound.
		/// </summary>
		public IViewfinderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is promoted to a global one so it
			// stays valid across calls and threads; the local one is deleted at once so it does
			// not pile up in the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for calls that come from Java into managed _viewfinderImpl; it starts
		/// out null.
		/// </summary>
		static Delegate? cb__viewfinderImpl;
#pragma warning disable 0169
		static Delegate Get_viewfinderImplHandler ()
		{
			// Built on the first request and reused after that, so each later call returns the
			// same delegate.
			if (cb__viewfinderImpl == null)
				cb__viewfinderImpl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n__viewfinderImpl);
			return cb__viewfinderImpl;
		}

		/// <summary>
		/// Runs when Java calls _viewfinderImpl on a managed implementation: it finds the managed
		/// object for native__this, calls its method, and hands the result back as a JNI handle.
		/// </summary>
		static IntPtr n__viewfinderImpl (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference to this belongs to the Java caller and must not
			// be freed here.
			global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder __this = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.IViewfinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a new local reference of its own to the returned object.
			return JNIEnv.ToLocalJniHandle (__this._viewfinderImpl ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the method ID; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id__viewfinderImpl;
		public global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder _viewfinderImpl ()
		{
			// The lookup runs only on the first call, against class_ref, the object's runtime
			// class; later calls reuse the stored ID.
			if (id__viewfinderImpl == IntPtr.Zero)
				id__viewfinderImpl = JNIEnv.GetMethodID (class_ref, "_viewfinderImpl", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;");
			// CallObjectMethod dispatches virtually on the wrapped object; TransferLocalRef lets
			// GetObject take over and free the returned local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id__viewfinderImpl), JniHandleOwnership.TransferLocalRef)!;
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='LaserlineViewfinderStyle']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle", DoNotGenerateAcw=true)]
	public sealed class LaserlineViewfinderStyle : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='LaserlineViewfinderStyle']/field[@name='ANIMATED']"
		[global::Android.Runtime.Register ("ANIMATED")]
		public static global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle Animated {
			get {
				// Each read fetches the Java static field again through the member table rather
				// than caching a wrapper.
				const string __id = "ANIMATED.Lcom/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				// GetObject returns the wrapper already bound to that Java constant when there is
				// one, and frees the local reference.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='LaserlineViewfinderStyle']/field[@name='LEGACY']"
		[global::Android.Runtime.Register ("LEGACY")]
		public static global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle Legacy {
			get {
				// Fetched from the Java static field on every read, like Animated.
				const string __id = "LEGACY.Lcom/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				// Maps the field's reference to its wrapper and frees the local reference.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Member table keyed by this enum's Java class name, used for both the static fields and
		/// the static methods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle", typeof (LaserlineViewfinderStyle));

		/// <summary>
		/// new hides the class_ref inherited through Java.Lang.Enum, so code in this type gets this
		/// enum's class.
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
		/// Wrappers for the constants are made only from existing Java references; no constructor
		/// here creates a Java constant.
		/// </summary>
		internal LaserlineViewfinderStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='LaserlineViewfinderStyle']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle? ValueOf (string? name)
		{
			// NewString copies name into a Java string local reference; a null name gives a null
			// reference, for which Java's enum valueOf throws NullPointerException.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// A static call on the class; Java matches the constant name exactly, case
				// included, so "ANIMATED" gives Animated while "Animated" makes the Java side
				// throw, and that exception surfaces from this call.
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// The string's local reference is deleted whether valueOf returned or threw, so
				// repeated calls do not use up local reference slots.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='LaserlineViewfinderStyle']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle[]? Values ()
		{
			// Java's values() returns a new array of every constant in declaration order; GetArray
			// copies it into a new .NET array of wrappers and frees the Java array's local
			// reference, so changing the result affects neither Java nor later calls.
			return (global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinderStyle;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinderStyle));
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderLineStyle']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle", DoNotGenerateAcw=true)]
	public sealed class RectangularViewfinderLineStyle : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderLineStyle']/field[@name='BOLD']"
		[global::Android.Runtime.Register ("BOLD")]
		public static global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle Bold {
			get {
				// The field is read from Java on every access, so no managed copy of the constant
				// is kept.
				const string __id = "BOLD.Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				// Reuses the wrapper already bound to this Java constant when one exists, and
				// frees the local reference.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderLineStyle']/field[@name='LIGHT']"
		[global::Android.Runtime.Register ("LIGHT")]
		public static global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle Light {
			get {
				// Fetched afresh on every read, like Bold.
				const string __id = "LIGHT.Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				// Maps the static field's reference to its wrapper.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Member table keyed by this enum's Java class name, used for its static fields and static
		/// methods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle", typeof (RectangularViewfinderLineStyle));

		/// <summary>
		/// new hides the inherited class_ref, so code in this type gets this enum's class.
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
		/// The only constructor wraps an existing Java constant; transfer decides who releases the
		/// reference.
		/// </summary>
		internal RectangularViewfinderLineStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderLineStyle']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle? ValueOf (string? name)
		{
			// A null name becomes a null Java reference, which Java's enum valueOf rejects by
			// throwing NullPointerException.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Exact, case-sensitive match: "BOLD" gives Bold, while "bold" makes the Java side
				// throw from this call.
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// The Java string is released even when valueOf throws.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.ui.viewfinder']/class[@name='RectangularViewfinderLineStyle']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;", "")]
		public static unsafe global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle[]? Values ()
		{
			// A fresh .NET array of wrappers for every constant in Java declaration order; the
			// Java array's local reference is freed once it has been copied.
			return (global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinderLineStyle;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinderLineStyle));
		}

	}
}
