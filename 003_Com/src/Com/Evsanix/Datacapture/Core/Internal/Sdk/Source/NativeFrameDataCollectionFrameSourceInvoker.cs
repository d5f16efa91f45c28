/*
 * Supplies concrete members for a Java object of the abstract class that has no managed subclass
 * behind it, forwarding each call to the Java method over JNI. Calls go through this type's own
 * _members table with the InvokeAbstract methods, which dispatch virtually on the Java object, so
 * whichever Java implementation the object has is the one that runs. Object results come back as
 * local references that the returned wrapper takes over. Methods with an object argument keep it
 * alive with GC.KeepAlive until the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Source;
using Com.Evsanix.Datacapture.Core.Internal.Module.Source;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource", DoNotGenerateAcw=true)]
	internal class NativeFrameDataCollectionFrameSourceInvoker : NativeFrameDataCollectionFrameSource {
		/// <summary>
		/// The runtime wraps an existing Java object this way, because the abstract base cannot be
		/// instantiated as a wrapper by itself.
		/// </summary>
		public NativeFrameDataCollectionFrameSourceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// A separate table keyed to the invoker type, so ManagedPeerType below reports the invoker
		/// and not the abstract base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeFrameDataCollectionFrameSource", typeof (NativeFrameDataCollectionFrameSourceInvoker));

		/// <summary>
		/// Points base-class member lookups at the invoker's table instead of the base class's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker's own type, taken from its _members table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getCurrentState' and count(parameter)=0]"
		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState CurrentState {
			[Register ("getCurrentState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetCurrentStateHandler")]
			get {
				// The key is the Java method name and its JNI signature joined by a dot, which is
				// the form _members looks up.
				const string __id = "getCurrentState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
				// A virtual JNI call on the wrapped object with no arguments (null), returning a
				// local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef lets the new wrapper own and free that local reference; a null
				// Java result gives null despite the !.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='getDesiredState' and count(parameter)=0]"
		public override unsafe global::Evsanix.DataCapture.Core.Source.FrameSourceState DesiredState {
			[Register ("getDesiredState", "()Lcom/evsanix/datacapture/core/source/FrameSourceState;", "GetGetDesiredStateHandler")]
			get {
				// Same name-plus-signature key form, here for the desired-state getter.
				const string __id = "getDesiredState.()Lcom/evsanix/datacapture/core/source/FrameSourceState;";
				// Virtual call with no arguments; the result is again a local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Source.FrameSourceState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='addListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[Register ("addListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetAddListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void AddListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0)
		{
			const string __id = "addListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Packs the listener's JNI handle into the single argument slot.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until Java has used the handle copied into __args.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='asFrameSource' and count(parameter)=0]"
		[Register ("asFrameSource", "()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;", "GetAsFrameSourceHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource AsFrameSource ()
		{
			// Name-plus-signature key for the Java method returning the frame source.
			const string __id = "asFrameSource.()Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The wrapper takes over the returned local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='flushPendingTasks' and count(parameter)=0]"
		[Register ("flushPendingTasks", "()V", "GetFlushPendingTasksHandler")]
		public override unsafe void FlushPendingTasks ()
		{
			const string __id = "flushPendingTasks.()V";
			// No arguments, so null is passed instead of an argument array.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='removeListenerAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSourceListener']]"
		[Register ("removeListenerAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V", "GetRemoveListenerAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSourceListener_Handler")]
		public override unsafe void RemoveListenerAsync (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSourceListener? p0)
		{
			const string __id = "removeListenerAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Virtual void call with the listener handle as its only argument.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener alive until the call has finished.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='setRepeatAsync' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setRepeatAsync", "(Z)V", "GetSetRepeatAsync_ZHandler")]
		public override unsafe void SetRepeatAsync (bool p0)
		{
			// A bool has no managed object to keep alive, so unlike the object-taking methods
			// there is no try/finally here.
			const string __id = "setRepeatAsync.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeFrameDataCollectionFrameSource']/method[@name='switchToDesiredStateAsyncAndroid' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.source.FrameSourceState']]"
		[Register ("switchToDesiredStateAsyncAndroid", "(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;", "GetSwitchToDesiredStateAsyncAndroid_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture SwitchToDesiredStateAsyncAndroid (global::Evsanix.DataCapture.Core.Source.FrameSourceState? p0)
		{
			const string __id = "switchToDesiredStateAsyncAndroid.(Lcom/evsanix/datacapture/core/source/FrameSourceState;)Lcom/evsanix/datacapture/core/internal/sdk/common/async/NativeWrappedFuture;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Virtual call that returns the future as a local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// TransferLocalRef makes the returned wrapper responsible for that reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Async.NativeWrappedFuture> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps the state object alive until the Java call has returned.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
