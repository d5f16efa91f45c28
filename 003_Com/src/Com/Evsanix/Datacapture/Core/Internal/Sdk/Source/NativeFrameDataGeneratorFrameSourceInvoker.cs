/*
 * Gives the abstract frame source type a concrete wrapper for Java instances that have no managed
 * subclass behind them, such as objects returned by Create. Calls here travel the opposite way to
 * the base class's n_ callbacks. Each override packs its argument, if it has one, into a one-slot
 * JNI argument buffer, invokes the Java method by its "name.signature" id through the invoker's
 * own _members table, and wraps any returned local reference as a managed object. Object arguments
 * are held reachable until the Java call returns.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource", DoNotGenerateAcw=true)]
	internal class NativeFrameDataGeneratorFrameSourceInvoker : NativeFrameDataGeneratorFrameSource {

		/// <summary>
		/// The runtime calls this when it wraps a Java handle of this class; transfer says whether
		/// the wrapper takes over the reference.
		/// </summary>
		public NativeFrameDataGeneratorFrameSourceInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the invoker's own member table, so lookups go through a table registered for
			// this type.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the invoker type itself as the threshold type. This is the type the runtime
			// compares against when it picks how to dispatch a call.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='getCurrentState' and count(parameter)=0]"
		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState? CurrentState {
			[global::Android.Runtime.Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")]
			get {
				// JNI id of the Java getter, written as name plus signature.
				const string __id = "getCurrentState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
				// InvokeAbstractObjectMethod dispatches virtually, so the Java object's own
				// implementation of getCurrentState runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Wraps the returned local reference and releases it; a null Java result yields
				// null.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='getDesiredState' and count(parameter)=0]"
		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState? DesiredState {
			[global::Android.Runtime.Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")]
			get {
				// Same lookup and virtual call as CurrentState, for getDesiredState.
				const string __id = "getDesiredState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Wraps and releases the returned reference, and null stays null.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='addFrame' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.data.NativeFrameData']]"
		[global::Android.Runtime.Register ("addFrame", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "GetAddFrame_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler")]
		public override unsafe void AddFrame (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData? p0)
		{
			const string __id = "addFrame.(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V";
			try {
				// One-slot argument buffer on the stack, valid only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null frame is sent as a null Java reference; otherwise the wrapper's current
				// handle is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual void call into the Java addFrame.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the frame wrapper reachable until the call returns, so collection cannot
				// release its handle while Java is still using the raw value.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='addListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0)
		{
			const string __id = "addListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null listener becomes a null Java reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper alive across the Java call, for the same reason as in
				// AddFrame.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='asFrameSource' and count(parameter)=0]"
		[global::Android.Runtime.Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource? AsFrameSource ()
		{
			const string __id = "asFrameSource.()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;";
			// No arguments, so null is passed in place of a buffer.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Wraps the returned NativeFrameSource reference and takes ownership of it.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='flushPendingTasks' and count(parameter)=0]"
		[global::Android.Runtime.Register ("flushPendingTasks", "()V", "GetFlushPendingTasksHandler")]
		public override unsafe void FlushPendingTasks ()
		{
			const string __id = "flushPendingTasks.()V";
			// A plain virtual void call with no argument buffer.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[global::Android.Runtime.Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0)
		{
			const string __id = "removeListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null listener becomes a null Java reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener alive until removeListenerAsync returns.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataGeneratorFrameSource']/method[@name='switchToDesiredStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[global::Android.Runtime.Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture? SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0)
		{
			const string __id = "switchToDesiredStateAsyncAndroid.(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null state is sent to Java as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Wraps the returned future and takes ownership of the local reference; null if
				// Java returned null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the state wrapper alive for the duration of the call.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Invoker's own member table, registered under the same Java class name but mapped to the
		/// invoker type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataGeneratorFrameSource", typeof (NativeFrameDataGeneratorFrameSourceInvoker));
	}
}
#pragma warning restore 1591
