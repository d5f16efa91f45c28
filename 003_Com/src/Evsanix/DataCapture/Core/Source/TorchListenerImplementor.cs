/*
 * Bridges the Java TorchListener interface, whose only callback reports a TorchState, with managed
 * code. ITorchListenerInvoker wraps a Java listener and forwards managed OnTorchStateChanged calls
 * through JNI, using a method ID cached on first use. Calls from Java arrive at the static
 * n_OnTorchStateChanged, which wraps the handles and dispatches to the managed implementation.
 * ITorchListenerImplementor gives a managed listener a Java peer, but its callback body is empty.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Source
{
	[Register ("com/evsanix/datacapture/core/source/TorchListener", DoNotGenerateAcw=true)]
	internal class ITorchListenerInvoker : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.ITorchListener
	{
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/TorchListener", typeof (ITorchListenerInvoker));

		static IntPtr java_class_ref {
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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class; the constructor sets it, and
		/// Dispose deletes it and then zeroes it.
		/// </summary>
		IntPtr class_ref;

		public static ITorchListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ITorchListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException before any wrapping when the object does not implement
			// the Java TorchListener interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.evsanix.datacapture.core.source.TorchListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITorchListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one, which outlives the JNI frame,
			// and the local reference is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached callback delegate; the PPL_V shape fits the environment, target and state handles
		/// of n_OnTorchStateChanged, with a void return.
		/// </summary>
		static Delegate cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_;
		static Delegate GetOnTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_Handler ()
		{
			if (cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ == null)
				cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_));
			return cb_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_;
		}

		static void n_OnTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			var __this = global::Java.Lang.Object.GetObject<ITorchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The state arrives as a Java object reference and is wrapped without taking
			// ownership, because the calling frame owns it.
			var state = global::Java.Lang.Object.GetObject<TorchState> (native_state, JniHandleOwnership.DoNotTransfer);
			__this.OnTorchStateChanged (state);
		}

		IntPtr id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_;
		public unsafe void OnTorchStateChanged (TorchState state)
		{
			if (id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ == IntPtr.Zero)
				id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_ = JNIEnv.GetMethodID (class_ref, "onTorchStateChanged", "(Lcom/evsanix/datacapture/core/source/TorchState;)V");
			JValue* __args = stackalloc JValue [1];
			// A null state is passed as a zero handle, which Java receives as null.
			__args [0] = new JValue (state == null ? IntPtr.Zero : ((global::Java.Lang.Object) state).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onTorchStateChanged_Lcom_evsanix_datacapture_core_source_TorchState_, __args);
		}
	}

	[Register ("mono/com/evsanix/datacapture/core/source/TorchListenerImplementor")]
	internal sealed class ITorchListenerImplementor : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.ITorchListener
	{
		object sender;

		/// <summary>
		/// Creates the Java peer through its no-argument constructor before storing sender, which
		/// nothing in this class reads.
		/// </summary>
		public ITorchListenerImplementor (object sender)
			: base (JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/source/TorchListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
		{
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// Empty body, so torch state changes delivered from Java are dropped.
		/// </summary>
		public void OnTorchStateChanged (TorchState state)
		{
		}

		/// <summary>
		/// Always returns true, so any caller that tests it treats this listener as having no
		/// handlers.
		/// </summary>
		internal static bool __IsEmpty (ITorchListenerImplementor value)
		{
			return true;
		}
	}
}
