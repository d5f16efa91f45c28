/*
 * Exposes the Java enum SparkScanScanningBehavior to managed code as a sealed wrapper whose
 * members forward through JNI instead of holding values in managed fields. One static
 * JniPeerMembers instance, resolved from the Java class name, serves every lookup. The static
 * properties read the enum constants from Java static fields, while ValueOf and Values call the
 * enum's static methods. Each returned reference is wrapped by Java.Lang.Object.GetObject or
 * JNIEnv.GetArray. The only constructor takes an existing Java reference, so a wrapper is always
 * built around a constant that Java already holds.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;


namespace Evsanix.DataCapture.Barcode.Spark.UI;

[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Instantiated by managed Java Interop wrapper bindings.")]
[Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior", DoNotGenerateAcw=true)]
public sealed partial class SparkScanScanningBehavior : global::Java.Lang.Enum {

	/// <summary>
	/// Binds this wrapper to the Java enum by its JNI class name; every member below goes through
	/// this shared instance.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior", typeof (SparkScanScanningBehavior));

	/// <summary>
	/// JNI class handle of the Java enum, read from the shared peer members; `new` hides the
	/// class_ref of the Java.Lang.Enum base.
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
	/// ThresholdClass and ThresholdType report this binding's Java class and managed type to the
	/// Java.Lang.Object base, which uses them when deciding how to dispatch calls for this type.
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
	/// Wraps a Java reference that already exists; transfer says whether this wrapper takes over
	/// the JNI reference or leaves it with the caller.
	/// </summary>
	internal SparkScanScanningBehavior (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


	/// <summary>
	/// Finds the constant whose Java name equals value by calling the enum's static valueOf; Java
	/// enum valueOf throws for a name with no matching constant, and that failure surfaces from the
	/// invoke call.
	/// </summary>
	[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;", "")]
	public static unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? ValueOf (string? value)
	{
		const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;";
		// The managed string becomes a Java local reference that the finally block deletes, so it
		// is released even when valueOf throws.
		IntPtr native_value = JNIEnv.NewString (value);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_value);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// TransferLocalRef hands the returned local reference to the wrapper, which then owns
			// it.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_value);
		}
	}

	/// <summary>
	/// Calls the enum's static values and converts the Java array into a managed array of wrappers;
	/// Java returns a fresh array on each call, so changing the result does not affect later calls.
	/// </summary>
	[Register ("values", "()[Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;", "")]
	public static unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior[] Values ()
	{
		const string __id = "values.()[Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;";
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		return (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior));
	}

	/// <summary>
	/// Reads the CONTINUOUS static field on every access instead of caching it; the field id is the
	/// field name, a dot, then its JNI type signature.
	/// </summary>
	static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? GetStaticCONTINUOUSValue ()
	{
		var __v = _members.StaticFields.GetObjectValue ("CONTINUOUS.Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;");
		return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior> (__v.Handle, JniHandleOwnership.TransferLocalRef);
	}

	[Register ("CONTINUOUS")]
	public static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? Continuous {
		get {
			return GetStaticCONTINUOUSValue ();
		}
	}

	/// <summary>
	/// Same field read as for CONTINUOUS, applied to the SINGLE constant.
	/// </summary>
	static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? GetStaticSINGLEValue ()
	{
		var __v = _members.StaticFields.GetObjectValue ("SINGLE.Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;");
		return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior> (__v.Handle, JniHandleOwnership.TransferLocalRef);
	}

	[Register ("SINGLE")]
	public static global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? Single {
		get {
			return GetStaticSINGLEValue ();
		}
	}
}
