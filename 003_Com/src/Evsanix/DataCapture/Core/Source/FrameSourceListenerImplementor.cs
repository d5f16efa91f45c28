/*
 * Bridges the Java FrameSourceListener interface and managed code in both directions.
 * IFrameSourceListenerInvoker wraps a Java object that implements the interface, and forwards
 * managed calls to its four methods through JNI. Its static n_ methods receive calls coming from
 * Java, wrap the raw handles as managed objects and dispatch them to the managed implementation.
 * Each forwarding method looks up its Java method ID on first use and caches it on the instance,
 * and each callback delegate is created once and then kept in a static field.
 * IFrameSourceListenerImplementor is a managed listener with a Java peer, and its four callbacks
 * do nothing.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Source
{
	/// <summary>
	/// Maps the invoker to the Java interface name. DoNotGenerateAcw=true means no Java wrapper
	/// class is produced for it, because it only wraps Java objects that already exist.
	/// </summary>
	[Register ("com/evsanix/datacapture/core/source/FrameSourceListener", DoNotGenerateAcw=true)]
	internal class IFrameSourceListenerInvoker : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.IFrameSourceListener
	{
		/// <summary>
		/// Shared peer-member table keyed by the Java interface name; both java_class_ref and
		/// ThresholdType read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/FrameSourceListener", typeof (IFrameSourceListenerInvoker));

		static IntPtr java_class_ref {
			// Handle of the Java interface class itself, which Validate uses for its instance
			// check; class_ref is different, as it holds the object's concrete class.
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
			// Returns the concrete class of the wrapped object, so the base type resolves members
			// against that class rather than against the interface.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class: the constructor sets it, Dispose
		/// releases it, and every forwarding method looks up its method ID against it.
		/// </summary>
		IntPtr class_ref;

		public static IFrameSourceListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Returns the existing managed wrapper for the handle or creates one, handling
			// ownership of the reference as transfer specifies.
			return global::Java.Lang.Object.GetObject<IFrameSourceListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle whose object does not implement the Java
		/// interface is rejected with an InvalidCastException naming its actual class before any
		/// wrapper exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.evsanix.datacapture.core.source.FrameSourceListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference and then zeroes it, so a repeated Dispose does
			// not delete it twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IFrameSourceListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only within the current JNI
			// frame. Promoting it to a global reference keeps it usable for later calls, and the
			// local one is then deleted so it is not held.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate handed to the JNI runtime for Java-to-managed calls of onFrameOutput; it is
		/// built on the first request and reused afterwards.
		/// </summary>
		static Delegate cb_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_;
		static Delegate GetOnFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_Handler ()
		{
			if (cb_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_ == null)
				cb_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_));
			return cb_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_;
		}

		/// <summary>
		/// Entry point when Java calls onFrameOutput on a managed listener. Every handle is wrapped
		/// with DoNotTransfer because the references belong to the calling Java frame. The wrapped
		/// target then receives the managed OnFrameOutput call.
		/// </summary>
		static void n_OnFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source, IntPtr native_frame)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameSourceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var source = global::Java.Lang.Object.GetObject<IFrameSource> (native_source, JniHandleOwnership.DoNotTransfer);
			var frame = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Data.IFrameData> (native_frame, JniHandleOwnership.DoNotTransfer);
			__this.OnFrameOutput (source, frame);
		}

		/// <summary>
		/// Cached JNI method ID; a value of zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_;
		public unsafe void OnFrameOutput (IFrameSource source, global::Evsanix.DataCapture.Core.Data.IFrameData frame)
		{
			if (id_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_ == IntPtr.Zero)
				id_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_ = JNIEnv.GetMethodID (class_ref, "onFrameOutput", "(Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/data/FrameData;)V");
			// Arguments go into a stack buffer of two JValues, one per parameter in signature
			// order. A null managed argument becomes a zero handle, which Java sees as null.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (source == null ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			__args [1] = new JValue (frame == null ? IntPtr.Zero : ((global::Java.Lang.Object) frame).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onFrameOutput_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_data_FrameData_, __args);
		}

		static Delegate cb_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_;
		static Delegate GetOnObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_Handler ()
		{
			if (cb_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_ == null)
				cb_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_));
			return cb_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_;
		}

		/// <summary>
		/// Same pattern as n_OnFrameOutput but with a single FrameSource argument: the handles are
		/// wrapped without taking ownership, then the call is dispatched.
		/// </summary>
		static void n_OnObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameSourceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var source = global::Java.Lang.Object.GetObject<IFrameSource> (native_source, JniHandleOwnership.DoNotTransfer);
			__this.OnObservationStarted (source);
		}

		IntPtr id_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_;
		public unsafe void OnObservationStarted (IFrameSource source)
		{
			// The lookup uses class_ref, so the method ID comes from the object's concrete class;
			// the signature is one FrameSource argument with a void return.
			if (id_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_ == IntPtr.Zero)
				id_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_ = JNIEnv.GetMethodID (class_ref, "onObservationStarted", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (source == null ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onObservationStarted_Lcom_evsanix_datacapture_core_source_FrameSource_, __args);
		}

		static Delegate cb_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_;
		static Delegate GetOnObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_Handler ()
		{
			if (cb_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_ == null)
				cb_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_));
			return cb_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_;
		}

		/// <summary>
		/// Java-to-managed entry for onObservationStopped, which wraps its handles and dispatches
		/// in the same way as the start callback.
		/// </summary>
		static void n_OnObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameSourceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var source = global::Java.Lang.Object.GetObject<IFrameSource> (native_source, JniHandleOwnership.DoNotTransfer);
			__this.OnObservationStopped (source);
		}

		IntPtr id_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_;
		public unsafe void OnObservationStopped (IFrameSource source)
		{
			// Resolved once per instance; the signature is one FrameSource argument with a void
			// return.
			if (id_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_ == IntPtr.Zero)
				id_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_ = JNIEnv.GetMethodID (class_ref, "onObservationStopped", "(Lcom/evsanix/datacapture/core/source/FrameSource;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (source == null ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onObservationStopped_Lcom_evsanix_datacapture_core_source_FrameSource_, __args);
		}

		static Delegate cb_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		static Delegate GetOnStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_Handler ()
		{
			if (cb_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == null)
				cb_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_));
			return cb_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		}

		static void n_OnStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source, IntPtr native_newState)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameSourceListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var source = global::Java.Lang.Object.GetObject<IFrameSource> (native_source, JniHandleOwnership.DoNotTransfer);
			// FrameSourceState arrives as a Java object reference rather than a number, so it is
			// wrapped like the other arguments.
			var newState = global::Java.Lang.Object.GetObject<FrameSourceState> (native_newState, JniHandleOwnership.DoNotTransfer);
			__this.OnStateChanged (source, newState);
		}

		IntPtr id_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_;
		public unsafe void OnStateChanged (IFrameSource source, FrameSourceState newState)
		{
			if (id_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_ == IntPtr.Zero)
				id_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_ = JNIEnv.GetMethodID (class_ref, "onStateChanged", "(Lcom/evsanix/datacapture/core/source/FrameSource;Lcom/evsanix/datacapture/core/source/FrameSourceState;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (source == null ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
			// newState is passed as an object handle, and a null newState maps to a Java null.
			__args [1] = new JValue (newState == null ? IntPtr.Zero : ((global::Java.Lang.Object) newState).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onStateChanged_Lcom_evsanix_datacapture_core_source_FrameSource_Lcom_evsanix_datacapture_core_source_FrameSourceState_, __args);
		}
	}

	/// <summary>
	/// Managed listener with its own Java peer class, registered under the mono/ prefix so that
	/// Java sees an object implementing FrameSourceListener.
	/// </summary>
	[Register ("mono/com/evsanix/datacapture/core/source/FrameSourceListenerImplementor")]
	internal sealed class IFrameSourceListenerImplementor : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.IFrameSourceListener
	{
		/// <summary>
		/// Object passed in at construction; nothing in this class reads it.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance allocates the Java peer for its no-argument constructor and returns
		/// a local reference, which TransferLocalRef hands to this wrapper. FinishCreateInstance
		/// then runs that constructor, and sender is stored only after both steps.
		/// </summary>
		public IFrameSourceListenerImplementor (object sender)
			: base (JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/source/FrameSourceListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
		{
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// All four callbacks have empty bodies, so events that Java delivers through this peer are
		/// received and then dropped.
		/// </summary>
		public void OnFrameOutput (IFrameSource source, global::Evsanix.DataCapture.Core.Data.IFrameData frame)
		{
		}

		public void OnObservationStarted (IFrameSource source)
		{
		}

		public void OnObservationStopped (IFrameSource source)
		{
		}

		public void OnStateChanged (IFrameSource source, FrameSourceState newState)
		{
		}

		/// <summary>
		/// Always returns true, so any caller that uses this test treats the listener as carrying
		/// no handlers.
		/// </summary>
		internal static bool __IsEmpty (IFrameSourceListenerImplementor value)
		{
			return true;
		}
	}
}
