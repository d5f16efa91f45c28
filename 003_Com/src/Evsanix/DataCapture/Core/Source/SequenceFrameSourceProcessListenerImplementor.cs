/*
 * Bridges the Java SequenceFrameSourceProcessListener interface, whose single callback carries a
 * byte array, and exposes that callback to managed code as an event. The invoker forwards managed
 * ProcessingFinished calls to a wrapped Java object and receives Java calls through
 * n_ProcessingFinished. In both directions the byte array is copied across before the call and
 * copied back after it, so changes made on the other side become visible. The implementor is a
 * managed listener with a Java peer; it raises its Handler with
 * SequenceFrameSourceProcessEventArgs and reports itself empty when no handler is attached.
 */
using System;
using Android.Runtime;

namespace Evsanix.DataCapture.Core.Source
{
	[Register ("com/evsanix/datacapture/core/source/SequenceFrameSourceProcessListener", DoNotGenerateAcw=true)]
	internal class ISequenceFrameSourceProcessListenerInvoker : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.ISequenceFrameSourceProcessListener
	{
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/source/SequenceFrameSourceProcessListener", typeof (ISequenceFrameSourceProcessListenerInvoker));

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
		/// Global reference to the wrapped object's concrete class; the constructor creates it and
		/// Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		public static ISequenceFrameSourceProcessListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ISequenceFrameSourceProcessListener> (handle, transfer);
		}

		/// <summary>
		/// Rejects a handle that does not implement the Java interface before the base constructor
		/// takes it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.evsanix.datacapture.core.source.SequenceFrameSourceProcessListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISequenceFrameSourceProcessListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Callback delegate for Java-to-managed calls, created once on the first request; the
		/// PPL_V shape matches the environment, the target and one array handle.
		/// </summary>
		static Delegate cb_processingFinished_arrayB;
		static Delegate GetProcessingFinished_arrayBHandler ()
		{
			if (cb_processingFinished_arrayB == null)
				cb_processingFinished_arrayB = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ProcessingFinished_arrayB));
			return cb_processingFinished_arrayB;
		}

		static void n_ProcessingFinished_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_buffer)
		{
			var __this = global::Java.Lang.Object.GetObject<ISequenceFrameSourceProcessListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java array into a managed byte array, then copies that array back after
			// the call, so edits made by the handler reach Java. For example, if the handler sets
			// buffer[0] to 7, the first byte of the Java array becomes 7. When buffer is null,
			// nothing is copied back.
			var buffer = (byte[]) JNIEnv.GetArray (native_buffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.ProcessingFinished (buffer);
			if (buffer != null)
				JNIEnv.CopyArray (buffer, native_buffer);
		}

		IntPtr id_processingFinished_arrayB;
		public unsafe void ProcessingFinished (byte[] buffer)
		{
			if (id_processingFinished_arrayB == IntPtr.Zero)
				id_processingFinished_arrayB = JNIEnv.GetMethodID (class_ref, "processingFinished", "([B)V");
			// The managed array is copied into a new Java array, held as a JNI local reference,
			// for the call; the signature ([B)V means one byte array argument and a void return.
			IntPtr native_buffer = JNIEnv.NewArray (buffer);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_buffer);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_processingFinished_arrayB, __args);
			// Copies any Java-side changes back into the caller's array, then releases the local
			// reference.
			if (buffer != null) {
				JNIEnv.CopyArray (native_buffer, buffer);
				JNIEnv.DeleteLocalRef (native_buffer);
			}
		}
	}

	/// <summary>
	/// Carries the buffer reference as received, without copying the array, so handlers share the
	/// same array with the caller.
	/// </summary>
	public class SequenceFrameSourceProcessEventArgs : global::System.EventArgs
	{
		byte[] buffer;

		public SequenceFrameSourceProcessEventArgs (byte[] buffer)
		{
			this.buffer = buffer;
		}

		public byte[] Buffer {
			get { return buffer; }
		}
	}

	[Register ("mono/com/evsanix/datacapture/core/source/SequenceFrameSourceProcessListenerImplementor")]
	internal sealed class ISequenceFrameSourceProcessListenerImplementor : global::Java.Lang.Object, global::Evsanix.DataCapture.Core.Source.ISequenceFrameSourceProcessListener
	{
		object sender;

		/// <summary>
		/// Public delegate field that ProcessingFinished raises; while it is unassigned, events are
		/// ignored.
		/// </summary>
		public EventHandler<SequenceFrameSourceProcessEventArgs> Handler;

		public ISequenceFrameSourceProcessListenerImplementor (object sender)
			: base (JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/source/SequenceFrameSourceProcessListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
		{
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void ProcessingFinished (byte[] buffer)
		{
			// Reads Handler once into a local, so the value tested is the same one that is
			// invoked.
			var __h = Handler;
			if (__h != null)
				__h (sender, new SequenceFrameSourceProcessEventArgs (buffer));
		}

		internal static bool __IsEmpty (ISequenceFrameSourceProcessListenerImplementor value)
		{
			// Returns true exactly when no handler is attached.
			return value.Handler == null;
		}
	}
}
