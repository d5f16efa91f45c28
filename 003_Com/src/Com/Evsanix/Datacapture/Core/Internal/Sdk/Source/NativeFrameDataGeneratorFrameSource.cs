/*
 * Exposes a Java frame source class to .NET as an abstract managed type whose members cover two
 * state queries, adding frames, adding and removing listeners, flushing pending tasks, switching
 * to a desired state with a returned future, and a conversion to NativeFrameSource. Java calls
 * reach managed overrides through connector methods named in each Register attribute. A connector
 * builds the member's marshaling delegate once and caches it in the matching cb_ field, and that
 * delegate's n_ callback resolves the managed peer from the incoming handle, calls the abstract
 * member and returns any result as a new local JNI reference. All JNI lookups, for both callbacks
 * and the constructor, go through the static _members table. Instances come from the parameterless
 * constructor, which builds the Java object, or from the static Create factory, which asks Java
 * for one.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource", DoNotGenerateAcw=true)]
	public abstract class NativeFrameDataGeneratorFrameSource : global::Java.Lang.Object {
		/// <summary>
		/// Cached marshaling delegate for getCurrentState. It stays null until
		/// GetGetCurrentStateHandler first runs, and every later registration of an overriding type
		/// reuses the same delegate.
		/// </summary>
		static Delegate? cb_getCurrentState;

		/// <summary>
		/// State reported to Java through n_GetCurrentState; a managed subclass supplies it. A null
		/// result is legal and goes back to Java as a null reference.
		/// </summary>
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState? CurrentState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='getCurrentState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for getDesiredState, filled lazily by GetGetDesiredStateHandler just like
		/// cb_getCurrentState.
		/// </summary>
		static Delegate? cb_getDesiredState;

		/// <summary>
		/// Second state query, with the same callback path and null handling as CurrentState.
		/// </summary>
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState? DesiredState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='getDesiredState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for addFrame. AddFrame receives one frame object from Java, and a null
		/// Java argument arrives as a null p0 because GetObject turns a zero handle into null.
		/// </summary>
		static Delegate? cb_addFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='addFrame' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.data.NativeFrameData']]"
		[global::Android.Runtime.Register ("addFrame", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "GetAddFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler")]
		public abstract void AddFrame (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData? p0);

		/// <summary>
		/// Delegate cache for addListenerAsync. The override receives the listener as its managed
		/// peer, or null if Java passed null.
		/// </summary>
		static Delegate? cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='addListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0);

		/// <summary>
		/// Delegate cache for asFrameSource, whose override returns the NativeFrameSource that
		/// n_AsFrameSource hands back to Java.
		/// </summary>
		static Delegate? cb_asFrameSource;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='asFrameSource' and count(parameter)=0]"
		[global::Android.Runtime.Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource? AsFrameSource ();

		/// <summary>
		/// JNI class reference of the bound Java class, read from the shared _members table. The
		/// `new` modifier hides the base class's own class_ref, so code in this type gets this
		/// class rather than java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the runtime this type's member table, so calls made on instances resolve method
		/// IDs against the bound Java class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type that this binding
		/// maps. The runtime compares an instance's actual type against them when it chooses how to
		/// dispatch a call.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer states whether the new
		/// wrapper takes over the reference it is given. The invoker and the runtime use this path.
		/// </summary>
		protected NativeFrameDataGeneratorFrameSource (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/constructor[@name='NativeFrameDataGeneratorFrameSource' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeFrameDataGeneratorFrameSource () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached, as when the runtime
			// activates a managed peer for an object that Java created, so no second Java object
			// is made.
			if (Handle != IntPtr.Zero)
				return;

			// JNI signature of the parameterless Java constructor.
			const string __id = "()V";
			// Allocates the Java object for GetType(), so a managed subclass gets an instance of
			// its own Java wrapper class rather than of the bound base class.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Binds the handle to this peer before the Java constructor runs and takes ownership
			// of the local reference, so callbacks made during that constructor already find this
			// managed object.
			SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Runs the "()V" constructor on the object allocated above; it has to follow SetHandle
			// for the reason given there.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Connector named in the Register attribute of CurrentState. The runtime calls it when it
		/// registers a managed override, and it creates the JNI delegate on the first call only.
		/// </summary>
		private static Delegate GetGetCurrentStateHandler ()
		{
			if (cb_getCurrentState == null)
				cb_getCurrentState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentState);
			return cb_getCurrentState;
		}

		/// <summary>
		/// Java enters here when it calls getCurrentState on a managed subclass. native__this is a
		/// borrowed reference, so the lookup uses DoNotTransfer and releases nothing.
		/// </summary>
		private static IntPtr n_GetCurrentState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a fresh local reference to own, or zero when the state
			// is null.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CurrentState);
		}

		/// <summary>
		/// Connector for DesiredState, built and cached the same way as GetGetCurrentStateHandler.
		/// </summary>
		private static Delegate GetGetDesiredStateHandler ()
		{
			if (cb_getDesiredState == null)
				cb_getDesiredState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDesiredState);
			return cb_getDesiredState;
		}

		/// <summary>
		/// Callback for getDesiredState, resolving the receiver the same way as n_GetCurrentState.
		/// </summary>
		private static IntPtr n_GetDesiredState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Returns a new local reference, or zero for a null state.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.DesiredState);
		}

		/// <summary>
		/// Connector for AddFrame; its delegate takes one object argument and returns nothing,
		/// which matches the _JniMarshal_PPL_V cast.
		/// </summary>
		private static Delegate GetAddFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler ()
		{
			if (cb_addFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_ == null)
				cb_addFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_);
			return cb_addFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_;
		}

		/// <summary>
		/// Callback for addFrame. Both the receiver and the frame arrive as borrowed handles, so
		/// both lookups use DoNotTransfer before the call is forwarded.
		/// </summary>
		private static void n_AddFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// A zero handle becomes null here, so overrides of AddFrame must accept a null frame.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddFrame (p0);
		}

		/// <summary>
		/// Connector for AddListenerAsync, with the same one-object, no-result delegate shape as
		/// AddFrame.
		/// </summary>
		private static Delegate GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			if (cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_);
			return cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		/// <summary>
		/// Callback for addListenerAsync. The listener is resolved from a borrowed handle and
		/// forwarded unchanged, and null stays null.
		/// </summary>
		private static void n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddListenerAsync (p0);
		}

		/// <summary>
		/// Connector for AsFrameSource; its delegate takes no arguments and returns an object.
		/// </summary>
		private static Delegate GetAsFrameSourceHandler ()
		{
			if (cb_asFrameSource == null)
				cb_asFrameSource = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsFrameSource);
			return cb_asFrameSource;
		}

		/// <summary>
		/// Callback for asFrameSource, which returns the override's result to Java as a new local
		/// reference, or zero for null.
		/// </summary>
		private static IntPtr n_AsFrameSource (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.AsFrameSource ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='create' and count(parameter)=0]"
		[global::Android.Runtime.Register ("create", "()Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource? Create ()
		{
			// JNI id of the Java static factory create(), written as name plus signature.
			const string __id = "create.()Lcom/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource;";
			// Calls the factory with no arguments; the result is a local reference.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Takes ownership of the returned local reference. When no managed peer exists, the
			// runtime wraps the Java object in NativeFrameDataGeneratorFrameSourceInvoker because
			// this type is abstract, and a null Java result gives null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for flushPendingTasks, a call with no arguments and no result.
		/// </summary>
		static Delegate? cb_flushPendingTasks;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='flushPendingTasks' and count(parameter)=0]"
		[global::Android.Runtime.Register ("flushPendingTasks", "()V", "GetFlushPendingTasksHandler")]
		public abstract void FlushPendingTasks ();

		/// <summary>
		/// Connector for FlushPendingTasks, cached in cb_flushPendingTasks after the first call.
		/// </summary>
		private static Delegate GetFlushPendingTasksHandler ()
		{
			if (cb_flushPendingTasks == null)
				cb_flushPendingTasks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FlushPendingTasks);
			return cb_flushPendingTasks;
		}

		/// <summary>
		/// Callback for flushPendingTasks: it resolves the receiver and forwards the call, and
		/// nothing is returned to Java.
		/// </summary>
		private static void n_FlushPendingTasks (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.FlushPendingTasks ();
		}

		/// <summary>
		/// Delegate cache for removeListenerAsync. RemoveListenerAsync mirrors AddListenerAsync and
		/// also gets null when Java passes null.
		/// </summary>
		static Delegate? cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0);

		/// <summary>
		/// Connector for RemoveListenerAsync, with the same delegate shape as the add connector.
		/// </summary>
		private static Delegate GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			if (cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_);
			return cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		/// <summary>
		/// Callback for removeListenerAsync, resolving the listener from a borrowed handle as
		/// n_AddListenerAsync does.
		/// </summary>
		private static void n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.RemoveListenerAsync (p0);
		}

		/// <summary>
		/// Delegate cache for switchToDesiredStateAsyncAndroid. The override takes a target state
		/// and returns a NativeWrappedFuture, which Java receives as a new local reference.
		/// </summary>
		static Delegate? cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='switchToDesiredStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[global::Android.Runtime.Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture? SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0);

		/// <summary>
		/// Connector for SwitchToDesiredStateAsyncAndroid; its delegate takes one object and
		/// returns an object.
		/// </summary>
		private static Delegate GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler ()
		{
			if (cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == null)
				cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_);
			return cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		}

		/// <summary>
		/// Callback for switchToDesiredStateAsyncAndroid. The state argument is resolved from a
		/// borrowed handle, and a zero handle becomes null.
		/// </summary>
		private static IntPtr n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeFrameDataGeneratorFrameSource> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// A null future from the override returns zero to Java.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.SwitchToDesiredStateAsyncAndroid (p0));
		}

		/// <summary>
		/// JNI member table shared by every member of this class. It finds the Java class by name
		/// and caches the method and constructor IDs looked up through the "name.signature" strings
		/// above.
		/// </summary>
		private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource", typeof (NativeFrameDataGeneratorFrameSource));
	}
}
#pragma warning restore 1591
