using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", DoNotGenerateAcw=true)]
	public abstract partial class NativeCameraDelegate : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", typeof (NativeCameraDelegate));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected NativeCameraDelegate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='bootUpWithSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
		[Register ("bootUpWithSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "")]
		public abstract void BootUpWithSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p1);

		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraApi CameraApi { [Register ("getCameraApi", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraApi;", "")] get; }

		public abstract string CameraId { [Register ("getCameraId", "()Ljava/lang/String;", "")] get; }

		public abstract global::Evsanix.DataCapture.Core.Source.CameraPosition CameraPosition { [Register ("getCameraPosition", "()Lcom/evsanix/datacapture/core/source/CameraPosition;", "")] get; }

		public abstract int CameraToNativeDeviceOrientation { [Register ("getCameraToNativeDeviceOrientation", "()I", "")] get; }

		public abstract global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> FrameResolutions { [Register ("getFrameResolutions", "()Ljava/util/List;", "")] get; }

		public abstract global::Java.Util.EnumSet SupportedFocusModesBits { [Register ("getSupportedFocusModesBits", "()Ljava/util/EnumSet;", "")] get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='goToSleep' and count(parameter)=0]"
		[Register ("goToSleep", "()Z", "")]
		public abstract bool GoToSleep ();

		public abstract bool HasManualLensPositionControl { [Register ("hasManualLensPositionControl", "()Z", "")] get; }

		public abstract bool HasNoFocusSystem { [Register ("hasNoFocusSystem", "()Z", "")] get; }

		public abstract bool IsTorchAvailable { [Register ("isTorchAvailable", "()Z", "")] get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='setBatterySavingMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setBatterySavingMode", "(Z)V", "")]
		public abstract void SetBatterySavingMode (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='setFixedLensPosition' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setFixedLensPosition", "(F)Z", "")]
		public abstract bool SetFixedLensPosition (float p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldMirrorAroundYAxis' and count(parameter)=0]"
		[Register ("shouldMirrorAroundYAxis", "()Z", "")]
		public abstract bool ShouldMirrorAroundYAxis ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldUseContinuous' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("shouldUseContinuous", "(Z)Z", "")]
		public abstract bool ShouldUseContinuous (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shutDown' and count(parameter)=0]"
		[Register ("shutDown", "()V", "")]
		public abstract void ShutDown ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startContinuousFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
		[Register ("startContinuousFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "")]
		public abstract bool StartContinuousFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startSingleShotFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
		[Register ("startSingleShotFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "")]
		public abstract bool StartSingleShotFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startWithSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
		[Register ("startWithSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "")]
		public abstract void StartWithSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='updateSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[Register ("updateSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "")]
		public abstract void UpdateSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0, global::Evsanix.DataCapture.Core.Source.FrameSourceState p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='wakeUp' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
		[Register ("wakeUp", "(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "")]
		public abstract void WakeUp (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p0);
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", DoNotGenerateAcw=true)]
	internal partial class NativeCameraDelegateInvoker : NativeCameraDelegate {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeCameraDelegate", typeof (NativeCameraDelegateInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public NativeCameraDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='bootUpWithSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
		[Register ("bootUpWithSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "")]
		public override unsafe void BootUpWithSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p1)
		{
			const string __id = "bootUpWithSettings.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraApi CameraApi {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getCameraApi' and count(parameter)=0]"
			[Register ("getCameraApi", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraApi;", "")]
			get {
				const string __id = "getCameraApi.()Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraApi;";
				try {
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraApi> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public override unsafe string CameraId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getCameraId' and count(parameter)=0]"
			[Register ("getCameraId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCameraId.()Ljava/lang/String;";
				try {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public override unsafe global::Evsanix.DataCapture.Core.Source.CameraPosition CameraPosition {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getCameraPosition' and count(parameter)=0]"
			[Register ("getCameraPosition", "()Lcom/evsanix/datacapture/core/source/CameraPosition;", "")]
			get {
				const string __id = "getCameraPosition.()Lcom/evsanix/datacapture/core/source/CameraPosition;";
				try {
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.CameraPosition> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public override unsafe int CameraToNativeDeviceOrientation {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getCameraToNativeDeviceOrientation' and count(parameter)=0]"
			[Register ("getCameraToNativeDeviceOrientation", "()I", "")]
			get {
				const string __id = "getCameraToNativeDeviceOrientation.()I";
				try {
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		public override unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> FrameResolutions {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getFrameResolutions' and count(parameter)=0]"
			[Register ("getFrameResolutions", "()Ljava/util/List;", "")]
			get {
				const string __id = "getFrameResolutions.()Ljava/util/List;";
				try {
					return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Core.Common.Geometry.Size2>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public override unsafe global::Java.Util.EnumSet SupportedFocusModesBits {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='getSupportedFocusModesBits' and count(parameter)=0]"
			[Register ("getSupportedFocusModesBits", "()Ljava/util/EnumSet;", "")]
			get {
				const string __id = "getSupportedFocusModesBits.()Ljava/util/EnumSet;";
				try {
					return global::Java.Lang.Object.GetObject<global::Java.Util.EnumSet> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='goToSleep' and count(parameter)=0]"
		[Register ("goToSleep", "()Z", "")]
		public override unsafe bool GoToSleep ()
		{
			const string __id = "goToSleep.()Z";
			try {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			} finally {
			}
		}

		public override unsafe bool HasManualLensPositionControl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='hasManualLensPositionControl' and count(parameter)=0]"
			[Register ("hasManualLensPositionControl", "()Z", "")]
			get {
				const string __id = "hasManualLensPositionControl.()Z";
				try {
					return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		public override unsafe bool HasNoFocusSystem {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='hasNoFocusSystem' and count(parameter)=0]"
			[Register ("hasNoFocusSystem", "()Z", "")]
			get {
				const string __id = "hasNoFocusSystem.()Z";
				try {
					return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		public override unsafe bool IsTorchAvailable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='isTorchAvailable' and count(parameter)=0]"
			[Register ("isTorchAvailable", "()Z", "")]
			get {
				const string __id = "isTorchAvailable.()Z";
				try {
					return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='setBatterySavingMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setBatterySavingMode", "(Z)V", "")]
		public override unsafe void SetBatterySavingMode (bool p0)
		{
			const string __id = "setBatterySavingMode.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='setFixedLensPosition' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setFixedLensPosition", "(F)Z", "")]
		public override unsafe bool SetFixedLensPosition (float p0)
		{
			const string __id = "setFixedLensPosition.(F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldMirrorAroundYAxis' and count(parameter)=0]"
		[Register ("shouldMirrorAroundYAxis", "()Z", "")]
		public override unsafe bool ShouldMirrorAroundYAxis ()
		{
			const string __id = "shouldMirrorAroundYAxis.()Z";
			try {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shouldUseContinuous' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("shouldUseContinuous", "(Z)Z", "")]
		public override unsafe bool ShouldUseContinuous (bool p0)
		{
			const string __id = "shouldUseContinuous.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='shutDown' and count(parameter)=0]"
		[Register ("shutDown", "()V", "")]
		public override unsafe void ShutDown ()
		{
			const string __id = "shutDown.()V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startContinuousFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
		[Register ("startContinuousFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "")]
		public override unsafe bool StartContinuousFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0)
		{
			const string __id = "startContinuousFocusInArea.(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startSingleShotFocusInArea' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Rect']]"
		[Register ("startSingleShotFocusInArea", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z", "")]
		public override unsafe bool StartSingleShotFocusInArea (global::Evsanix.DataCapture.Core.Common.Geometry.Rect p0)
		{
			const string __id = "startSingleShotFocusInArea.(Lcom/evsanix/datacapture/core/common/geometry/Rect;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='startWithSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
		[Register ("startWithSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "")]
		public override unsafe void StartWithSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p1)
		{
			const string __id = "startWithSettings.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='updateSettings' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeCameraDelegateSettings'] and parameter[2][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[Register ("updateSettings", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "")]
		public override unsafe void UpdateSettings (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeCameraDelegateSettings p0, global::Evsanix.DataCapture.Core.Source.FrameSourceState p1)
		{
			const string __id = "updateSettings.(Lcom/evsanix/datacapture/core/internal/module/source/NativeCameraDelegateSettings;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeCameraDelegate']/method[@name='wakeUp' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.common.async.NativeWrappedPromise']]"
		[Register ("wakeUp", "(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V", "")]
		public override unsafe void WakeUp (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedPromise p0)
		{
			const string __id = "wakeUp.(Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedPromise;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
