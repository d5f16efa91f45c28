/*
 * Binds a Java logger class for managed code. SdcLogger exposes a static Get, an Enabled flag and
 * a Listener slot, each forwarding to the Java method of the same name, and the nested Companion
 * wraps the Java companion object and its own get. Listener calls run both ways. IListenerInvoker
 * wraps a Java-side listener so managed code can call its onEvent, and when Java calls onEvent on
 * a managed listener, the connector named on IListener routes the call through n_OnEvent to the
 * managed OnEvent. IListenerImplementor is a Java-visible listener that turns each onEvent into a
 * Handler call with an EventArgs carrying the Event.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Evsanix.Datacapture.Core.Logger {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/logger/SdcLogger", DoNotGenerateAcw=true)]
	public sealed partial class SdcLogger : global::Java.Lang.Object {

		/// <summary>
		/// Handle of the Java SdcLogger class taken from _members; Companion and the invoker each
		/// keep their own handle by the same pattern.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the runtime at this type's member cache, so each "name.signature" lookup resolves
		/// on the SdcLogger class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java SdcLogger, as GetObject does for the result of Get; transfer
		/// decides whether this wrapper owns the reference passed in.
		/// </summary>
		internal SdcLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static cache of method IDs for the Java SdcLogger class, shared by every instance; the
		/// __id strings below are its keys.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/SdcLogger", typeof (SdcLogger));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/logger/SdcLogger$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {

			/// <summary>
			/// Companion has its own class handle and cache because its Java class name carries the
			/// $Companion suffix.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Keyed to the $Companion class, so Get on this type resolves against the companion
			/// rather than SdcLogger.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/SdcLogger$Companion", typeof (Companion));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='SdcLogger.Companion']/constructor[@name='SdcLogger.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a Java object is already bound, so no second instance is
				// made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null marker is sent as IntPtr.Zero, which Java receives as null.
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// StartCreateInstance allocates the object, SetHandle binds its local
					// reference to this wrapper, and FinishCreateInstance then runs the Java
					// constructor. The marker is kept alive in finally until that has finished.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='SdcLogger.Companion']/method[@name='get' and count(parameter)=0]"
			[Register ("get", "()Lcom/evsanix/datacapture/core/logger/SdcLogger;", "")]
			public unsafe global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger? Get ()
			{
				// Instance call on the companion object with the same JNI signature as the static
				// SdcLogger.Get; a null Java result comes back as null.
				const string __id = "get.()Lcom/evsanix/datacapture/core/logger/SdcLogger;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='SdcLogger']/constructor[@name='SdcLogger' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SdcLogger () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// There are no arguments, so null takes the place of the argument array in both
			// creation calls.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='SdcLogger']/method[@name='get' and count(parameter)=0]"
		[Register ("get", "()Lcom/evsanix/datacapture/core/logger/SdcLogger;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger? Get ()
		{
			// Static call through StaticMethods, so no instance is needed. It returns the existing
			// peer when one is registered, a new wrapper otherwise, or null for a null Java
			// result.
			const string __id = "get.()Lcom/evsanix/datacapture/core/logger/SdcLogger;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		public unsafe bool Enabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='SdcLogger']/method[@name='isEnabled' and count(parameter)=0]"
			[Register ("isEnabled", "()Z", "")]
			get {
				// Reads and writes go straight to isEnabled and setEnabled. Nothing is cached, so
				// a change made on the Java side is visible on the next read.
				const string __id = "isEnabled.()Z";
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			[Register ("setEnabled", "(Z)V", "")]
			set {
				// A boolean carries no reference, so unlike the Listener setter there is nothing
				// to keep alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setEnabled.(Z)V";
				try {
					_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The getter wraps the Java listener as IListener. A Java object with no managed peer is
		/// wrapped through IListenerInvoker, the type named on the IListener Register attribute.
		/// </summary>
		public unsafe global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger.IListener? Listener {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='SdcLogger']/method[@name='getListener' and count(parameter)=0]"
			[Register ("getListener", "()Lcom/evsanix/datacapture/core/logger/SdcLogger$Listener;", "")]
			get {
				const string __id = "getListener.()Lcom/evsanix/datacapture/core/logger/SdcLogger$Listener;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger.IListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setListener", "(Lcom/evsanix/datacapture/core/logger/SdcLogger$Listener;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Assigning null sends IntPtr.Zero, so Java receives null. The value is cast
					// to Java.Lang.Object to read its Handle, so an IListener that does not derive
					// from it throws InvalidCastException here.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					const string __id = "setListener.(Lcom/evsanix/datacapture/core/logger/SdcLogger$Listener;)V";
					try {
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
					}
				} finally {
					// Keeps the listener wrapper alive until setListener has returned, so its
					// handle is not released during the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Builds an IListenerImplementor whose sender is this logger, so handlers attached to it
		/// receive the logger as their sender argument.
		/// </summary>
		global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger.IListenerImplementor __CreateIListenerImplementor ()
		{
			return new global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger.IListenerImplementor (this);
		}

		// Java interface wrapper for: com/evsanix/datacapture/core/logger/SdcLogger$Listener
		[global::Android.Runtime.Register ("com/evsanix/datacapture/core/logger/SdcLogger$Listener", DoNotGenerateAcw=true)]
		internal partial class IListenerInvoker : global::Java.Lang.Object, IListener {
			/// <summary>
			/// Class handle of the Listener interface, used by Validate; the instance field
			/// class_ref instead holds the concrete class of the wrapped object.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Returns the wrapped object's own class, set in the constructor, rather than the
				// interface class.
				get { return class_ref; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's runtime class, created in the constructor
			/// and deleted in Dispose; the method ID for onEvent is looked up on it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Shortcut to the generic GetObject, typed as IListener; new hides the base static
			/// member of the same name.
			/// </summary>
			public static new IListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IListener> (handle, transfer);
			}

			/// <summary>
			/// Evaluated inside the base constructor call, so a handle that is not a Listener is
			/// rejected before any wrapper exists. Passing, say, a string's handle throws
			/// InvalidCastException naming the object's actual class and the listener type.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.evsanix.datacapture.core.logger.SdcLogger.Listener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deletes the global class reference once and zeroes the field, so a second
				// Dispose skips it; the base then releases the object handle.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass returns a local reference, which is promoted to a global one for
			/// class_ref and then freed, because a local reference does not outlive the current JNI
			/// frame.
			/// </summary>
			public IListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer) {
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Created once on first request and reused for every later callback.
			/// </summary>
			static Delegate? cb_onEvent_Lcom_evsanix_datacapture_core_logger_Event_;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in the Register attribute of IListener.OnEvent; the runtime calls it
			/// to get the native entry point when a managed IListener is exposed to Java.
			/// </summary>
			static Delegate GetOnEvent_Lcom_evsanix_datacapture_core_logger_Event_Handler ()
			{
				if (cb_onEvent_Lcom_evsanix_datacapture_core_logger_Event_ == null)
					cb_onEvent_Lcom_evsanix_datacapture_core_logger_Event_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnEvent_Lcom_evsanix_datacapture_core_logger_Event_);
				return cb_onEvent_Lcom_evsanix_datacapture_core_logger_Event_;
			}

			/// <summary>
			/// Native-to-managed entry point. JNI passes the environment, the Java this and the
			/// Event argument as raw handles. These are wrapped with DoNotTransfer because the
			/// references belong to the calling frame, and then OnEvent runs on the managed
			/// implementation.
			/// </summary>
			static void n_OnEvent_Lcom_evsanix_datacapture_core_logger_Event_ (nint jnienv, nint native__this, nint native_e)
			{
				IListener? __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.SdcLogger.IListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Core.Logger.Event? e = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.Event> (native_e, JniHandleOwnership.DoNotTransfer);
				__this!.OnEvent (e!);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per instance on the first call, looked up on class_ref, the
			/// object's concrete class.
			/// </summary>
			IntPtr id_onEvent_Lcom_evsanix_datacapture_core_logger_Event_;
			public unsafe void OnEvent (global::Com.Evsanix.Datacapture.Core.Logger.Event e)
			{
				if (id_onEvent_Lcom_evsanix_datacapture_core_logger_Event_ == IntPtr.Zero)
					id_onEvent_Lcom_evsanix_datacapture_core_logger_Event_ = JNIEnv.GetMethodID (class_ref, "onEvent", "(Lcom/evsanix/datacapture/core/logger/Event;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (e);
				// CallVoidMethod dispatches virtually, so the Java object's own onEvent
				// implementation runs.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onEvent_Lcom_evsanix_datacapture_core_logger_Event_, __args);
			}
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/SdcLogger$Listener", typeof (IListenerInvoker));
		}

		/// <summary>
		/// Carries the Event passed to onEvent to the handlers; Event may be null, since nothing on
		/// this path checks it.
		/// </summary>
		public class EventArgs : global::System.EventArgs {
			public EventArgs (global::Com.Evsanix.Datacapture.Core.Logger.Event? e)
			{
				this.e = e;
			}

			global::Com.Evsanix.Datacapture.Core.Logger.Event? e;
			public global::Com.Evsanix.Datacapture.Core.Logger.Event? Event {
				get { return e; }
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/logger/SdcLogger_ListenerImplementor")]
		internal sealed partial class IListenerImplementor : global::Java.Lang.Object, IListener {
			/// <summary>
			/// Creates a Java instance of the registered implementor class. The base takes over its
			/// local reference, then FinishCreateInstance runs its no-argument constructor; sender
			/// is stored only for the events this object raises.
			/// </summary>
			public IListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/logger/SdcLogger_ListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}


			public void OnEvent (global::Com.Evsanix.Datacapture.Core.Logger.Event? e)
			{
				// Copied to a local first, so a handler removed between the null check and the
				// call cannot cause a NullReferenceException. With no handler attached, the event
				// is dropped.
				var __h = Handler;
				if (__h != null)
					__h (sender, new EventArgs (e));
			}

			object? sender;
			/// <summary>
			/// Multicast delegate: every subscriber gets the same sender and a fresh EventArgs for
			/// each event.
			/// </summary>
			public System.EventHandler<EventArgs>? Handler;
			/// <summary>
			/// True once Handler has no subscribers left.
			/// </summary>
			internal static bool __IsEmpty (IListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/interface[@name='SdcLogger.Listener']"
		[Register ("com/evsanix/datacapture/core/logger/SdcLogger$Listener", "", "Com.Evsanix.Datacapture.Core.Logger.SdcLogger/IListenerInvoker")]
		public partial interface IListener : IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/interface[@name='SdcLogger.Listener']/method[@name='onEvent' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.logger.Event']]"
			[Register ("onEvent", "(Lcom/evsanix/datacapture/core/logger/Event;)V", "GetOnEvent_Lcom_evsanix_datacapture_core_logger_Event_Handler:Com.Evsanix.Datacapture.Core.Logger.SdcLogger/IListenerInvoker, ValriDex")]
			void OnEvent (global::Com.Evsanix.Datacapture.Core.Logger.Event? e);

		}
	}
}
