/*
 * Declares the managed side of a Java listener that receives callbacks from a native frame source:
 * output of a frame with its frame data, observation start and stop, and state changes. Managed
 * code subclasses it and overrides the four abstract methods. The Register attribute on each
 * method ties it to a Java method name and JNI signature, so calls made from Java can be routed to
 * the override. A single static JniPeerMembers instance, built from the Java class name, backs the
 * class handle, the peer-members property and both threshold properties. DoNotGenerateAcw means no
 * Java wrapper class is emitted for this type, so it binds the existing Java type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeFrameSourceListener']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", DoNotGenerateAcw=true)]
	public abstract partial class NativeFrameSourceListener : global::Java.Lang.Object {
		/// <summary>
		/// Resolves the Java class named here and caches its member IDs. Every property below reads
		/// from this instance, and the managed type recorded with it is this abstract class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeFrameSourceListener", typeof (NativeFrameSourceListener));

		/// <summary>
		/// Raw JNI handle of the Java class, kept for other bindings in the assembly that need the
		/// class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the shared instance makes member lookups on this type use the listener
			// class's cached IDs rather than those of Java.Lang.Object.
			get { return _members; }
		}

		/// <summary>
		/// The binding runtime checks an instance against this class and ThresholdType to tell
		/// whether it is exactly the bound type or a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports this abstract class as the managed peer type recorded in _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle. The transfer mode says whether the wrapper takes
		/// over the given reference or makes its own copy.
		/// </summary>
		protected NativeFrameSourceListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Receives each frame output by a source, with p0 as the emitting source and p1 as its
		/// frame data. The third Register argument names the connector that the runtime uses to
		/// route Java calls into a managed override.
		/// </summary>
		[Register ("onFrameOutputAndroid", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)V", "GetOnFrameOutputAndroid_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_internal_sdk_data_NativeFrameData_Handler")]
		public abstract void OnFrameOutputAndroid (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData p1);

		/// <summary>
		/// Called with the source whose observation is starting. It has no return value and no
		/// default body, so every subclass must supply one.
		/// </summary>
		[Register ("onObservationStarted", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStarted_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
		public abstract void OnObservationStarted (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0);

		/// <summary>
		/// Counterpart of OnObservationStarted, taking the same source argument.
		/// </summary>
		[Register ("onObservationStopped", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetOnObservationStopped_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
		public abstract void OnObservationStopped (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0);

		/// <summary>
		/// Passes the new state in p1. Both arguments are Java-backed objects and may arrive as
		/// null wrappers if Java passes null.
		/// </summary>
		[Register ("onStateChanged", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V", "GetOnStateChanged_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler")]
		public abstract void OnStateChanged (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource p0, global::Evsanix.DataCapture.Core.Source.FrameSourceState p1);
	}
}
