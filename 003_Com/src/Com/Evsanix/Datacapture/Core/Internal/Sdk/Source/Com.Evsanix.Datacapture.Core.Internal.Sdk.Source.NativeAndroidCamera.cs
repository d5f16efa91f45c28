/*
 * Lets .NET code derive from an abstract Java camera class and answer its calls over JNI. The
 * shared static _members ties the Java class name to this managed type, and serves the class
 * handle, the constructor call and the static Create call. Each abstract member's Register
 * attribute names a handler getter, which builds and caches a delegate over a static n_ method.
 * When Java calls that member on an object backed by a managed subclass, the n_ method finds the
 * managed instance from the incoming handle and calls the override. Object results go back to Java
 * as JNI local references.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeAndroidCamera", DoNotGenerateAcw=true)]
	public abstract partial class NativeAndroidCamera : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class binding for the Java class named here, paired with this managed
		/// type. class_ref, the threshold properties, the constructor and Create all resolve
		/// through it, so the name has to match the Java class exactly or lookups against it fail.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeAndroidCamera", typeof (NativeAndroidCamera));

		/// <summary>
		/// Hides the base class_ref with this Java class's JNI handle. The handle is read from
		/// _members on each access rather than kept in a field of its own.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the shared _members lets base-class JNI helpers use this class's member
			// lookups for instances of this type and of every subclass.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports this Java class's handle to the Java.Lang.Object base, alongside
			// ThresholdType below.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// ManagedPeerType is the typeof(NativeAndroidCamera) given to _members, so a subclass
			// instance still reports this type here, unlike GetType().
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped rather than created. transfer tells the
		/// base class whether it takes over javaReference or leaves it with the caller.
		/// </summary>
		protected NativeAndroidCamera (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeAndroidCamera () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Passing IntPtr.Zero to the base leaves the handle empty for ordinary managed
			// construction. A non-zero handle here means a Java object is already bound to this
			// instance, so a second one must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// The class is abstract, so GetType() is always a subclass type. Passing it rather
			// than this class's type lets the Java object be allocated for that subclass.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the new local reference to this wrapper. The handle must be
			// set before FinishCreateInstance, which receives this object and runs the constructor
			// against it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor matching the "()V" signature used when the
			// object was allocated. Both calls must pass the same signature.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for n_GetApi. It stays null until GetGetApiHandler is first asked for
		/// it.
		/// </summary>
		static Delegate? cb_getApi;
		/// <summary>
		/// Named as the third Register argument on Api's getter and looked up by that name when the
		/// Java native method is registered for a managed subclass. Renaming it without updating
		/// the attribute string breaks that lookup.
		/// </summary>
		static Delegate GetGetApiHandler ()
		{
			// The null check builds the delegate on first request and returns the same one
			// afterwards. _JniMarshal_PP_L has the shape of n_GetApi: environment and this
			// pointers in, an IntPtr out.
			if (cb_getApi == null)
				cb_getApi = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetApi));
			return cb_getApi;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='getApi' and count(parameter)=0]"
		public abstract Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraApi? Api {
			// Maps this getter to Java getApi with the given JNI signature. The return type in the
			// signature must match the Java method for registration to succeed.
			[Register ("getApi", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraApi;", "GetGetApiHandler")] get;
		}
		/// <summary>
		/// Entry point Java reaches when getApi is called on an object whose behaviour comes from a
		/// managed override.
		/// </summary>
		static IntPtr n_GetApi (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the incoming reference owned by the JNI caller. The
			// null-forgiving operator only silences the compiler, so a failed lookup would surface
			// as a NullReferenceException on the next line.
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's result becomes a new JNI local reference, which Java receives as
			// getApi's return value.
			return JNIEnv.ToLocalJniHandle (__this.Api);
		}

		/// <summary>
		/// Same lazy caching as cb_getApi, here for the getCurrentState callback.
		/// </summary>
		static Delegate? cb_getCurrentState;
		static Delegate GetGetCurrentStateHandler ()
		{
			if (cb_getCurrentState == null)
				cb_getCurrentState = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetCurrentState));
			return cb_getCurrentState;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='getCurrentState' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState? CurrentState {
			[Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")] get;
		}
		static IntPtr n_GetCurrentState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// CurrentState and DesiredState are separate abstract getters. Nothing here links
			// their values, so each override reports its own.
			return JNIEnv.ToLocalJniHandle (__this.CurrentState);
		}

		static Delegate? cb_getDesiredState;
		static Delegate GetGetDesiredStateHandler ()
		{
			if (cb_getDesiredState == null)
				cb_getDesiredState = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetDesiredState));
			return cb_getDesiredState;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='getDesiredState' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Source.FrameSourceState? DesiredState {
			[Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")] get;
		}
		static IntPtr n_GetDesiredState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same path as n_GetCurrentState: look up the managed instance, call the getter, and
			// return its FrameSourceState as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.DesiredState);
		}

		static Delegate? cb_isTorchAvailable;
		static Delegate GetIsTorchAvailableHandler ()
		{
			// _JniMarshal_PP_Z fits n_IsTorchAvailable, which returns a bool instead of an object
			// handle.
			if (cb_isTorchAvailable == null)
				cb_isTorchAvailable = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsTorchAvailable));
			return cb_isTorchAvailable;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='isTorchAvailable' and count(parameter)=0]"
		public abstract bool IsTorchAvailable {
			[Register ("isTorchAvailable", "()Z", "GetIsTorchAvailableHandler")] get;
		}
		static bool n_IsTorchAvailable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A bool crosses JNI as a primitive, so the override's value is returned directly,
			// with no local reference to create.
			return __this.IsTorchAvailable;
		}

		static Delegate? cb_getPosition;
		static Delegate GetGetPositionHandler ()
		{
			if (cb_getPosition == null)
				cb_getPosition = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPosition));
			return cb_getPosition;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='getPosition' and count(parameter)=0]"
		public abstract global::Evsanix.DataCapture.Core.Source.CameraPosition? Position {
			[Register ("getPosition", "()Lcom/evsanix/datacapture/core/source/CameraPosition;", "GetGetPositionHandler")] get;
		}
		static IntPtr n_GetPosition (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's CameraPosition to Java as a local reference, unchanged.
			return JNIEnv.ToLocalJniHandle (__this.Position);
		}

		/// <summary>
		/// Cache for the addListenerAsync callback. The suffix of the name spells out the JNI
		/// parameter type from the Java signature.
		/// </summary>
		static Delegate? cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		static Delegate GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			// _JniMarshal_PPL_V matches a callback that takes one object handle after the two
			// pointers and returns nothing.
			if (cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_));
			return cb_addListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='addListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void AddListenerAsync (Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0);
		static void n_AddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The listener handle is converted without taking ownership. Unlike __this, no
			// null-forgiving operator is applied, so a null Java listener reaches the override as
			// null.
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Nothing is returned to Java. Any effect of adding the listener depends entirely on
			// the override.
			__this.AddListenerAsync (p0);
		}

		static Delegate? cb_applySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_;
		static Delegate GetApplySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_Handler ()
		{
			if (cb_applySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_ == null)
				cb_applySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_ApplySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_));
			return cb_applySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='applySettingsAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraSettings']]"
		[Register ("applySettingsAsyncAndroid", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraSettings;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetApplySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture ApplySettingsAsyncAndroid (Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings? p0);
		static IntPtr n_ApplySettingsAsyncAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraSettings_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraSettings> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The abstract method's return type is non-nullable, so overrides are expected to
			// return a future object. It is handed back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.ApplySettingsAsyncAndroid (p0));
		}

		static Delegate? cb_applyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_;
		static Delegate GetApplyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_Handler ()
		{
			if (cb_applyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_ == null)
				cb_applyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ApplyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_));
			return cb_applyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='applyTorchStateAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.TorchState']]"
		[Register ("applyTorchStateAsync", "(Lcom/evsanix/datacapture/core/source/TorchState;)V", "GetApplyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_Handler")]
		public abstract void ApplyTorchStateAsync (global::Evsanix.DataCapture.Core.Source.TorchState? p0);
		static void n_ApplyTorchStateAsync_Lcom_evsanix_datacapture_core_source_TorchState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The TorchState handle is wrapped with DoNotTransfer, so the reference stays owned by
			// the JNI caller.
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchState> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyTorchStateAsync (p0);
		}

		static Delegate? cb_applyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_;
		static Delegate GetApplyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_Handler ()
		{
			if (cb_applyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_ == null)
				cb_applyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_ApplyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_));
			return cb_applyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='applyTorchStateAsyncWrapped' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.TorchState']]"
		[Register ("applyTorchStateAsyncWrapped", "(Lcom/evsanix/datacapture/core/source/TorchState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetApplyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture ApplyTorchStateAsyncWrapped (global::Evsanix.DataCapture.Core.Source.TorchState? p0);
		/// <summary>
		/// Pairs with the ApplyTorchStateAsync callback: same TorchState argument, but this one
		/// returns a future to Java while the other returns nothing.
		/// </summary>
		static IntPtr n_ApplyTorchStateAsyncWrapped_Lcom_evsanix_datacapture_core_source_TorchState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.TorchState> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ApplyTorchStateAsyncWrapped (p0));
		}

		static Delegate? cb_asAbstractCamera;
		static Delegate GetAsAbstractCameraHandler ()
		{
			if (cb_asAbstractCamera == null)
				cb_asAbstractCamera = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_AsAbstractCamera));
			return cb_asAbstractCamera;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='asAbstractCamera' and count(parameter)=0]"
		[Register ("asAbstractCamera", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeAbstractCamera;", "GetAsAbstractCameraHandler")]
		public abstract Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeAbstractCamera? AsAbstractCamera ();
		static IntPtr n_AsAbstractCamera (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// No conversion or type check happens here, so Java receives exactly the
			// NativeAbstractCamera object the override returned.
			return JNIEnv.ToLocalJniHandle (__this.AsAbstractCamera ());
		}

		static Delegate? cb_asFrameSource;
		static Delegate GetAsFrameSourceHandler ()
		{
			if (cb_asFrameSource == null)
				cb_asFrameSource = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_AsFrameSource));
			return cb_asFrameSource;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='asFrameSource' and count(parameter)=0]"
		[Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public abstract Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource? AsFrameSource ();
		static IntPtr n_AsFrameSource (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Like n_AsAbstractCamera, but returns the override's NativeFrameSource view.
			return JNIEnv.ToLocalJniHandle (__this.AsFrameSource ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='create' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegate'] and parameter[2][@type='com.evsanix.datacapture.core.source.CameraPosition'] and parameter[3][@type='java.lang.String']]"
		[Register ("create", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate;Lcom/evsanix/datacapture/core/source/CameraPosition;Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeAndroidCamera;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera? Create (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate? @delegate, global::Evsanix.DataCapture.Core.Source.CameraPosition? cameraPosition, string? cameraId)
		{
			// Converts cameraId to a Java string local reference before the try, so the finally
			// block can delete it however the call ends.
			IntPtr native_cameraId = JNIEnv.NewString (cameraId);
			try {
				// Three JNI argument slots on the stack, filled in the Java signature's order:
				// delegate, position, camera id. Reordering them would pass the wrong objects to
				// Java.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null delegate or position becomes IntPtr.Zero, which Java sees as null.
				// Otherwise the cast to Java.Lang.Object exposes the wrapper's JNI handle.
				__args [0] = new JniArgumentValue (@delegate == null ? IntPtr.Zero : ((global::Java.Lang.Object) @delegate).Handle);
				__args [1] = new JniArgumentValue (cameraPosition == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraPosition).Handle);
				__args [2] = new JniArgumentValue (native_cameraId);
				// Calls the Java static create method. The key is the method name and its JNI
				// signature joined by a dot, which _members uses to find the method.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate;Lcom/evsanix/datacapture/core/source/CameraPosition;Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeAndroidCamera;", __args);
				// TransferLocalRef makes the returned wrapper own the local reference from the
				// call, so the reference is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs on success and on exception, releasing the string reference created before
				// the try.
				JNIEnv.DeleteLocalRef (native_cameraId);
				// Only raw handles were passed to Java, so KeepAlive keeps the delegate and
				// position wrappers reachable until the call has returned.
				GC.KeepAlive (@delegate);
				GC.KeepAlive (cameraPosition);
			}
		}

		static Delegate? cb_flushPendingTasks;
		static Delegate GetFlushPendingTasksHandler ()
		{
			if (cb_flushPendingTasks == null)
				cb_flushPendingTasks = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_FlushPendingTasks));
			return cb_flushPendingTasks;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='flushPendingTasks' and count(parameter)=0]"
		[Register ("flushPendingTasks", "()V", "GetFlushPendingTasksHandler")]
		public abstract void FlushPendingTasks ();
		static void n_FlushPendingTasks (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// No arguments are converted. Java's flushPendingTasks call goes straight to the
			// override.
			__this.FlushPendingTasks ();
		}

		static Delegate? cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
		static Delegate GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler ()
		{
			if (cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ == null)
				cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_));
			return cb_onFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='onFrameOutputAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameData']]"
		[Register ("onFrameOutputAndroid", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V", "GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler")]
		public abstract void OnFrameOutputAndroid (Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData? p0);
		static void n_OnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The frame data wrapper is obtained with DoNotTransfer, so the reference stays owned
			// by the JNI caller.
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFrameOutputAndroid (p0);
		}

		static Delegate? cb_onFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
		static Delegate GetOnFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler ()
		{
			if (cb_onFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ == null)
				cb_onFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_));
			return cb_onFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='onFrameOutputAndroidAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameData']]"
		[Register ("onFrameOutputAndroidAsync", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V", "GetOnFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler")]
		public abstract void OnFrameOutputAndroidAsync (Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData? p0);
		static void n_OnFrameOutputAndroidAsync_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Same conversion as n_OnFrameOutputAndroid; the two share no code here and differ
			// only in which abstract method they call.
			__this.OnFrameOutputAndroidAsync (p0);
		}

		static Delegate? cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		static Delegate GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler ()
		{
			if (cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ == null)
				cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_));
			return cb_removeListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public abstract void RemoveListenerAsync (Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0);
		static void n_RemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Mirrors the add-listener callback, with the same listener type and ownership
			// handling, routed to RemoveListenerAsync instead.
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveListenerAsync (p0);
		}

		static Delegate? cb_setBatterySavingMode_Z;
		static Delegate GetSetBatterySavingMode_ZHandler ()
		{
			if (cb_setBatterySavingMode_Z == null)
				cb_setBatterySavingMode_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetBatterySavingMode_Z));
			return cb_setBatterySavingMode_Z;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='setBatterySavingMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setBatterySavingMode", "(Z)V", "GetSetBatterySavingMode_ZHandler")]
		public abstract void SetBatterySavingMode (bool p0);
		static void n_SetBatterySavingMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java boolean already arrives as a bool, so it reaches the override unchanged.
			__this.SetBatterySavingMode (p0);
		}

		static Delegate? cb_setDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_;
		static Delegate GetSetDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_Handler ()
		{
			if (cb_setDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_ == null)
				cb_setDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_));
			return cb_setDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='setDelegate' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegate']]"
		[Register ("setDelegate", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate;)V", "GetSetDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_Handler")]
		public abstract void SetDelegate (Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate? p0);
		static void n_SetDelegate_Lcom_evsanix_datacapture_core_internal_module_source_NativeCameraDelegate_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null delegate handle reaches SetDelegate as null. What that means is left to the
			// override.
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegate> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDelegate (p0);
		}

		static Delegate? cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		static Delegate GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler ()
		{
			if (cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == null)
				cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_));
			return cb_switchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='switchToDesiredStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0);
		static IntPtr n_SwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The requested FrameSourceState is passed through, and the override's future is
			// returned to Java as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.SwitchToDesiredStateAsyncAndroid (p0));
		}

		static Delegate? cb_switchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		static Delegate GetSwitchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler ()
		{
			if (cb_switchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == null)
				cb_switchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_SwitchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_));
			return cb_switchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='switchToPriorityStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[Register ("switchToPriorityStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToPriorityStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0);
		static IntPtr n_SwitchToPriorityStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Same shape as the desired-state switch, a FrameSourceState in and a future out. Only
			// the Java method and the override it is tied to differ.
			return JNIEnv.ToLocalJniHandle (__this.SwitchToPriorityStateAsyncAndroid (p0));
		}

		static Delegate? cb_triggerAutoFocus;
		static Delegate GetTriggerAutoFocusHandler ()
		{
			if (cb_triggerAutoFocus == null)
				cb_triggerAutoFocus = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_TriggerAutoFocus));
			return cb_triggerAutoFocus;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeAndroidCamera']/method[@name='triggerAutoFocus' and count(parameter)=0]"
		[Register ("triggerAutoFocus", "()V", "GetTriggerAutoFocusHandler")]
		public abstract void TriggerAutoFocus ();
		/// <summary>
		/// Entry point for triggerAutoFocus. No arguments are converted and nothing is returned.
		/// </summary>
		static void n_TriggerAutoFocus (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeAndroidCamera> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TriggerAutoFocus ();
		}

	}
}
