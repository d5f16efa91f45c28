/*
 * Lets managed code call a listener whose implementation lives in Java. The runtime wraps such a
 * Java object in this invoker, and each override forwards its call across JNI to the Java method
 * of the same name. Every override follows the same pattern. It builds a stack-allocated JNI
 * argument array from the handles of its arguments and invokes the method through the cached peer
 * members. It also keeps the managed arguments alive until the call returns. A null argument is
 * sent as a null Java reference. The invoker names the same Java class as its abstract base but
 * records itself as the managed peer type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/interface[@name='NativeFrameSourceListener']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", DoNotGenerateAcw=true)]
	internal class NativeFrameSourceListenerInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener {

		/// <summary>
		/// Passing typeof(NativeFrameSourceListenerInvoker) makes the invoker, not the abstract
		/// base, the managed peer type reported by ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", typeof (NativeFrameSourceListenerInvoker));

		/// <summary>
		/// The runtime calls this with the Java object's handle. The transfer mode decides who owns
		/// that reference afterwards.
		/// </summary>
		public NativeFrameSourceListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1861:Avoid constant arrays as arguments", Justification = "Required to match Java API")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overridden so that the forwarding calls below resolve method IDs through the
			// invoker's own peer members.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the invoker type for the runtime's threshold checks. ThresholdClass is
			// inherited from the base and names the same Java class.
			get { return _members.ManagedPeerType; }
		}

		// Java method signature: onFrameOutputAndroid(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V
		// Return type: void
		[Register ("onFrameOutputAndroid", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler")]
		public override unsafe void OnFrameOutputAndroid (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p1)
		{
			// Key for the method-ID cache, made of the Java method name, a dot, then its JNI
			// signature. It must match the Java method exactly, or the lookup fails at run time.
			const string __id = "onFrameOutputAndroid.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V";
			try {
				// Two JNI argument slots, one per parameter, are allocated on the stack and
				// released when the method returns, so no heap allocation is made per frame.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null managed argument is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				// An abstract method has no base implementation to call non-virtually, so the call
				// always dispatches to the Java object's own implementation.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only raw handles went into the argument array. Without these calls the garbage
				// collector could collect p0 and p1 and release their Java references while the
				// Java method is still running.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Java method signature: onObservationStarted(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V
		// Return type: void
		[Register ("onObservationStarted", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
		public override unsafe void OnObservationStarted (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0)
		{
			// Same key format as in OnFrameOutputAndroid, for the one-argument start callback.
			const string __id = "onObservationStarted.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V";
			try {
				// A single slot holds the source, the only argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the source reachable until the Java call has finished, even if it throws.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Java method signature: onObservationStopped(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V
		// Return type: void
		[Register ("onObservationStopped", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
		public override unsafe void OnObservationStopped (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0)
		{
			// The signature matches the start callback, differing only in the method name.
			const string __id = "onObservationStopped.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				// Forwards to Java's onObservationStopped on the wrapped object.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Java method signature: onStateChanged(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V
		// Return type: void
		[Register ("onStateChanged", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "GetOnStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public override unsafe void OnStateChanged (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, global::Evsanix.DataCapture.Core.Source.FrameSourceState p1)
		{
			// The second descriptor names the state type's Java class, which must match the Java
			// side exactly.
			const string __id = "onStateChanged.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				// The cast to Java.Lang.Object reaches the handle of the state value's Java peer.
				// A null value again maps to a zero handle.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both arguments stay reachable until the Java call returns, including when it
				// throws.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

	}
}
