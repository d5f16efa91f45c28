/*
 * Lets managed code implement the Java abstract class NativeDataDecoding, so that Java calls to
 * decode run a .NET Decode override. A Java call asks for the handler named in the Register
 * attribute on Decode. GetDecode_arrayBLjava_util_ArrayList_Handler builds that delegate once and
 * caches it. The delegate wraps n_Decode_arrayBLjava_util_ArrayList_, which turns the JNI
 * arguments into managed ones, calls the abstract Decode, and hands the result back as a Java
 * string. All JNI access and class handles go through the shared static _members.
 */
using System;
using Android.Runtime;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Data;

[Register ("com/evsanix/datacapture/core/internal/module/data/NativeDataDecoding", DoNotGenerateAcw=true)]
public abstract class NativeDataDecoding : global::Java.Lang.Object {
	/// <summary>
	/// Member table tied to the Java class name; class_ref, ThresholdClass and the constructor's
	/// instance creation all resolve through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/data/NativeDataDecoding", typeof (NativeDataDecoding));

	/// <summary>
	/// Holds the delegate for the Java-to-managed decode callback; it is null until the handler is
	/// first requested and is reused after that.
	/// </summary>
	static Delegate cb_decode_arrayBLjava_util_ArrayList_;

	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	protected NativeDataDecoding (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	[Register (".ctor", "()V", "")]
	public unsafe NativeDataDecoding () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero handle means the Java object already exists and this managed peer is only
		// being attached to it, so no second Java instance is created.
		if (Handle != IntPtr.Zero)
			return;

		// The Java object is created for GetType(), so a managed subclass gets a Java object of
		// its own registered type. SetHandle must take the new local reference before
		// FinishCreateInstance runs the Java constructor on this peer.
		var instance = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (instance.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

	static Delegate GetDecode_arrayBLjava_util_ArrayList_Handler ()
	{
		// The delegate is created on first use and kept in the static field, so later Java calls
		// reuse it.
		if (cb_decode_arrayBLjava_util_ArrayList_ == null)
			cb_decode_arrayBLjava_util_ArrayList_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_Decode_arrayBLjava_util_ArrayList_));
		return cb_decode_arrayBLjava_util_ArrayList_;
	}

	static IntPtr n_Decode_arrayBLjava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		// DoNotTransfer is used for every argument because the JNI references belong to the
		// calling Java frame and must not be released here.
		var decoding = global::Java.Lang.Object.GetObject<NativeDataDecoding> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// GetArray copies the Java bytes into a new managed array, so writes made by Decode land
		// in that copy and not in the Java array.
		var data = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
		IList<global::Evsanix.DataCapture.Core.Common.Buffer.EncodingRange> ranges = JavaList<global::Evsanix.DataCapture.Core.Common.Buffer.EncodingRange>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
		// NewString produces the Java string handle returned to the caller, and the caller then
		// owns it.
		IntPtr decoded = JNIEnv.NewString (decoding.Decode (data, ranges));
		// Copies the managed bytes back after Decode so that any changes the implementation made
		// to the buffer reach the Java array; the null check covers a null Java argument.
		if (data != null)
			JNIEnv.CopyArray (data, native_p0);
		return decoded;
	}

	[Register ("decode", "([BLjava/util/ArrayList;)Ljava/lang/String;", "GetDecode_arrayBLjava_util_ArrayList_Handler")]
	public abstract string Decode (byte[] p0, IList<global::Evsanix.DataCapture.Core.Common.Buffer.EncodingRange> p1);
}
