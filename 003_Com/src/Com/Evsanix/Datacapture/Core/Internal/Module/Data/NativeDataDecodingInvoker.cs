/*
 * Calls Java's decode when a Java object of this class has no managed subclass behind it. Decode
 * copies the byte array and the range list into JNI local references and calls the Java method
 * through _members. It then copies the array back into p0 and frees both references, even if the
 * call throws.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Data;

[Register("com/evsanix/datacapture/core/internal/module/data/NativeDataDecoding", DoNotGenerateAcw=true)]
internal class NativeDataDecodingInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Data.NativeDataDecoding {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/data/NativeDataDecoding", typeof (NativeDataDecodingInvoker));

	public NativeDataDecodingInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	[Register ("decode", "([BLjava/util/ArrayList;)Ljava/lang/String;", "GetDecode_arrayBLjava_util_ArrayList_Handler")]
	public override unsafe string Decode (byte[] p0, IList<global::Evsanix.DataCapture.Core.Common.Buffer.EncodingRange> p1)
	{
		// NewArray makes a Java copy of p0, so the Java method works on that copy and not on the
		// managed array.
		IntPtr nativeData = JNIEnv.NewArray (p0);
		IntPtr nativeRanges = JavaList<global::Evsanix.DataCapture.Core.Common.Buffer.EncodingRange>.ToLocalJniHandle (p1);
		try {
			JniArgumentValue* args = stackalloc JniArgumentValue [2];
			args [0] = new JniArgumentValue (nativeData);
			args [1] = new JniArgumentValue (nativeRanges);
			var result = _members.InstanceMethods.InvokeAbstractObjectMethod ("decode.([BLjava/util/ArrayList;)Ljava/lang/String;", this, args);
			// TransferLocalRef lets GetString free the returned local reference once it has made
			// the managed string.
			return JNIEnv.GetString (result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Writes the Java array back into p0 so the caller sees any changes Java made to the
			// buffer. This is skipped when p0 is null, but nativeRanges is always released.
			if (p0 != null) {
				JNIEnv.CopyArray (nativeData, p0);
				JNIEnv.DeleteLocalRef (nativeData);
			}
			JNIEnv.DeleteLocalRef (nativeRanges);
			// Keeps both managed arguments reachable until the Java call and the copy-back have
			// finished.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}
	}
}
