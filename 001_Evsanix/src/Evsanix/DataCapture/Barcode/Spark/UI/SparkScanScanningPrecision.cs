/*
 * Exposes the Java enum SparkScanScanningPrecision, whose ACCURATE and DEFAULT constants are read
 * from Java static fields on each access. Default and Target in SparkScanScanningModeInternal take
 * a value of this type as their second constructor argument. ValueOf and Values reach the enum's
 * static methods through the same shared JniPeerMembers. Every result is wrapped so that the
 * managed object owns the JNI reference it was handed. The static Default property returns an enum
 * constant and is unrelated to the nested Default class.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;


namespace Evsanix.DataCapture.Barcode.Spark.UI;

[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Instantiated by managed Java Interop wrapper bindings.")]
[Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision", DoNotGenerateAcw=true)]
public sealed partial class SparkScanScanningPrecision : global::Java.Lang.Enum {

	/// <summary>
	/// Single peer-members instance for the Java enum, shared by the static lookups and the
	/// overridden JniPeerMembers property.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision", typeof (SparkScanScanningPrecision));

	/// <summary>
	/// JNI class handle of the precision enum, hiding the Java.Lang.Enum base's class_ref.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Reports this binding's Java class, and with ThresholdType its managed type, to the
	/// Java.Lang.Object base for call dispatch.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps a precision constant that Java already holds; there is no way to create a new constant
	/// from managed code.
	/// </summary>
	internal SparkScanScanningPrecision (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


	/// <summary>
	/// Returns the constant named by value through the static valueOf; an unknown name makes the
	/// Java call throw rather than return null.
	/// </summary>
	[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;", "")]
	public static unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? ValueOf (string? value)
	{
		const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;";
		// The Java copy of the string is a local reference that the finally block deletes whether
		// or not valueOf succeeds.
		IntPtr native_value = JNIEnv.NewString (value);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_value);
		}
	}

	/// <summary>
	/// Converts the Java array from values into a managed array of wrappers; each call produces a
	/// new array.
	/// </summary>
	[Register ("values", "()[Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;", "")]
	public static unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision[] Values ()
	{
		const string __id = "values.()[Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;";
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		return (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision));
	}

	/// <summary>
	/// Looks up the ACCURATE field each time it is read; the id joins the field name and its JNI
	/// type signature with a dot.
	/// </summary>
	static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? GetStaticACCURATEValue ()
	{
		var __v = _members.StaticFields.GetObjectValue ("ACCURATE.Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;");
		return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision> (__v.Handle, JniHandleOwnership.TransferLocalRef);
	}

	[Register ("ACCURATE")]
	public static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? Accurate {
		get {
			return GetStaticACCURATEValue ();
		}
	}

	/// <summary>
	/// Same static field read, applied to the DEFAULT constant.
	/// </summary>
	static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? GetStaticDEFAULTValue ()
	{
		var __v = _members.StaticFields.GetObjectValue ("DEFAULT.Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;");
		return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision> (__v.Handle, JniHandleOwnership.TransferLocalRef);
	}

	[Register ("DEFAULT")]
	public static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? Default {
		get {
			return GetStaticDEFAULTValue ();
		}
	}
}
