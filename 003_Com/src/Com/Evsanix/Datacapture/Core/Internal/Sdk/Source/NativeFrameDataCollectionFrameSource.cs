/*
 * Lets C# code work with a Java abstract class in both directions: calling into a Java instance,
 * and being called from Java when a managed subclass implements the abstract members. Each
 * abstract member carries a Register attribute naming the Java method, its JNI signature and a
 * static handler getter. When a subclass is registered, the runtime calls that getter, which
 * builds and caches a delegate around a static n_ method. When Java calls the method, the n_
 * method resolves the raw this handle to its managed peer, converts any object argument and runs
 * the abstract member, and for a reference result it hands back a new local JNI handle. Create
 * goes the other way and calls a Java static factory through the shared _members table, while
 * NativeFrameDataCollectionFrameSourceInvoker supplies concrete overrides for Java objects that
 * have no managed subclass.
 */
using System;
using Android.Runtime;
using Com.Evsanix.Datacapture.Core.Internal.Module.Source;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async;
using Java.Interop;
using Java.Lang;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource", DoNotGenerateAcw=true)]
	public abstract class NativeFrameDataCollectionFrameSource : global::Java.Lang.Object {
		/// <summary>
		/// Reads the Java class reference held by _members, so the static _members field is always
		/// initialized before this getter can use it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Reports this binding's Java class to the base Java.Lang.Object code; it comes from the
		/// same _members table as class_ref, so the two always agree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass: the CLR type registered in _members, which
		/// here is this abstract class and not any subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// One lookup table for the whole class, pairing the Java class name with this CLR type and
		/// resolving the constructor and static method IDs by name and signature. The invoker
		/// builds its own table keyed to its own type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource", typeof (NativeFrameDataCollectionFrameSource));

		/// <summary>
		/// Lets base-class code resolve members against this Java class; the invoker overrides this
		/// again with its own table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// incoming reference (TransferLocalRef) or leaves it with the caller (DoNotTransfer).
		/// </summary>
		protected NativeFrameDataCollectionFrameSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/constructor[@name='NativeFrameDataCollectionFrameSource' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeFrameDataCollectionFrameSource () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The JNI signature of the Java no-argument constructor; the same string keys both
			// halves of the Start/FinishCreateInstance pair below.
			const string __id = "()V";

			// A handle is already present when the peer is being built around an existing Java
			// object, and creating a second Java instance for one peer must be avoided, so the
			// method returns early.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Creation is split in two so it also works for managed subclasses:
			// StartCreateInstance gets a Java object for the actual runtime type from GetType()
			// and returns a local reference to it.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// SetHandle takes over that local reference and binds it to this wrapper before the
			// Java constructor runs, so any callback made during construction can already find
			// this managed peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Finishes construction on the now-bound Java object, using the same signature as
			// StartCreateInstance.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getCurrentState' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState CurrentState {
			// The handler name here is what the runtime calls to obtain the Java-to-managed
			// callback when a managed subclass overrides this getter.
			[Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")]
			get;
		}
		/// <summary>
		/// Cached callback delegate, built on first request and reused for every later
		/// registration.
		/// </summary>
		static Delegate cb_getCurrentState;
#pragma warning disable 0169
		/// <summary>
		/// JNINativeWrapper.CreateDelegate wraps n_GetCurrentState so that a managed exception is
		/// dealt with at the JNI boundary instead of unwinding straight into Java.
		/// </summary>
		static Delegate GetGetCurrentStateHandler ()
		{
			if (cb_getCurrentState == null)
				cb_getCurrentState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentState);
			return cb_getCurrentState;
		}

		/// <summary>
		/// The entry point Java calls. native__this is a borrowed JNI reference, so it is resolved
		/// to the existing peer with DoNotTransfer. The property's result is returned as a fresh
		/// local reference for the Java caller.
		/// </summary>
		static IntPtr n_GetCurrentState (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CurrentState);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getDesiredState' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState DesiredState {
			// Same registration pattern as CurrentState, bound to the Java getter for the desired
			// state.
			[Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")]
			get;
		}
		static Delegate cb_getDesiredState;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the delegate around n_GetDesiredState.
		/// </summary>
		static Delegate GetGetDesiredStateHandler ()
		{
			if (cb_getDesiredState == null)
				cb_getDesiredState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDesiredState);
			return cb_getDesiredState;
		}

		/// <summary>
		/// Mirrors n_GetCurrentState: it resolves the peer without ownership and returns the
		/// property value as a new local reference.
		/// </summary>
		static IntPtr n_GetDesiredState (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.DesiredState);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='addListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0);
		static Delegate cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback on first use; the _JniMarshal_PPL_V shape matches the env, this and
		/// one object argument with no result.
		/// </summary>
		static Delegate GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			if (cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_);
			return cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		/// <summary>
		/// Both handles arrive as references owned by the JNI caller, so each is wrapped with
		/// DoNotTransfer and this method never releases them.
		/// </summary>
		static void n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A zero native_p0 resolves to a null listener; the ! only silences the nullability
			// warning and adds no check.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.AddListenerAsync (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='asFrameSource' and count(parameter)=0]"
		[Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource AsFrameSource ();

		static Delegate cb_asFrameSource;
#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate around n_AsFrameSource on first use.
		/// </summary>
		static Delegate GetAsFrameSourceHandler ()
		{
			if (cb_asFrameSource == null)
				cb_asFrameSource = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsFrameSource);
			return cb_asFrameSource;
		}

		/// <summary>
		/// Because the result goes back to native code, ToLocalJniHandle turns the managed return
		/// value into a local reference that the Java caller owns.
		/// </summary>
		static IntPtr n_AsFrameSource (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AsFrameSource ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeSingleBitmapFrameDataCollection']]"
		[Register ("create", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource? Create (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection? frames)
		{
			try {
				// One argument slot on the stack; it lives only for this synchronous call, which
				// is all the JNI invocation needs.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (frames);
				// Calls the Java static factory, looked up by name plus signature; the result
				// comes back as a local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource;", __args);
				// TransferLocalRef makes the returned wrapper own and release that local
				// reference; a null Java result yields null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps frames reachable until the Java call returns; otherwise only the raw
				// handle copied into __args would refer to it, and the GC could collect the
				// wrapper mid-call.
				global::System.GC.KeepAlive (frames);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='flushPendingTasks' and count(parameter)=0]"
		[Register ("flushPendingTasks", "()V", "GetFlushPendingTasksHandler")]
		public abstract void FlushPendingTasks ();

		static Delegate cb_flushPendingTasks;
#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate around n_FlushPendingTasks on first use.
		/// </summary>
		static Delegate GetFlushPendingTasksHandler ()
		{
			if (cb_flushPendingTasks == null)
				cb_flushPendingTasks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FlushPendingTasks);
			return cb_flushPendingTasks;
		}

		/// <summary>
		/// Takes no arguments, so only the borrowed this handle is resolved before the abstract
		/// method runs.
		/// </summary>
		static void n_FlushPendingTasks (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.FlushPendingTasks ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0);
		static Delegate cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
#pragma warning disable 0169
		/// <summary>
		/// Same lazily cached delegate pattern as the add-listener handler.
		/// </summary>
		static Delegate GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			if (cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_);
			return cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		/// <summary>
		/// Mirrors the add-listener callback: both handles are borrowed and resolved with
		/// DoNotTransfer.
		/// </summary>
		static void n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveListenerAsync (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='setRepeatAsync' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setRepeatAsync", "(Z)V", "GetSetRepeatAsync_ZHandler")]
		public abstract void SetRepeatAsync (bool p0);
		static Delegate cb_setRepeatAsync_Z;
#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate; _JniMarshal_PPZ_V carries a single JNI boolean argument.
		/// </summary>
		static Delegate GetSetRepeatAsync_ZHandler ()
		{
			if (cb_setRepeatAsync_Z == null)
				cb_setRepeatAsync_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetRepeatAsync_Z);
			return cb_setRepeatAsync_Z;
		}

		/// <summary>
		/// The JNI boolean arrives already marshalled to a C# bool, so only the this handle needs
		/// resolving.
		/// </summary>
		static void n_SetRepeatAsync_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetRepeatAsync (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='switchToDesiredStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0);

		static Delegate cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate around the state-switch callback; the _PPL_L shape takes one object
		/// argument and returns one object.
		/// </summary>
		static Delegate GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler ()
		{
			if (cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == null)
				cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_);
			return cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		}

		/// <summary>
		/// The state argument is resolved without taking ownership, and the returned future is
		/// handed back to Java as a new local reference.
		/// </summary>
		static IntPtr n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataCollectionFrameSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SwitchToDesiredStateAsyncAndroid (p0));
		}
#pragma warning restore 0169

	}
}
