/*
 * Exposes a Java enum of three screen-ratio constants (LARGE, MEDIUM, SMALL) to managed code
 * through JNI. The constant properties, ValueOf and Values all go through the shared _members
 * table, which finds the Java class by its JNI name and caches field and method lookups. Java
 * hands back local references, and every wrapper built here takes ownership of them so they are
 * released. Managed code cannot construct instances; they only come back from these Java lookups.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.UI.Style;

namespace Evsanix.DataCapture.Barcode.Count.UI
{
	/// <summary>
	/// Java wrapper for com.evsanix.datacapture.barcode.count.ui.view.BarcodeCountScreenRatioForUi
	/// </summary>
	[Register("com/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi", DoNotGenerateAcw = true)]
	public sealed class BarcodeCountScreenRatioForUi : global::Java.Lang.Enum
	{
		/// <summary>
		/// JNI static field reference for LARGE
		/// </summary>
		[Register("LARGE")]
		public static global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi Large {
			get {
				// Each read fetches the static field from Java again instead of caching the
				// wrapper. The id joins the field name with its JNI type signature, so a name or
				// signature that does not match the Java class makes the lookup fail.
				const string __id = "LARGE.Lcom/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				// TransferLocalRef hands the returned local reference to GetObject, which frees it
				// and may reuse an existing managed wrapper for the same Java object.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI static field reference for MEDIUM
		/// </summary>
		[Register("MEDIUM")]
		public static global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi Medium {
			get {
				// Same pattern as Large; only the field name in the id differs.
				const string __id = "MEDIUM.Lcom/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI static field reference for SMALL
		/// </summary>
		[Register("SMALL")]
		public static global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi Small {
			get {
				// Same pattern again, for the SMALL field.
				const string __id = "SMALL.Lcom/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI class reference for BarcodeCountScreenRatioForUi
		/// </summary>
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		/// <inheritdoc/>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <inheritdoc/>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		/// <inheritdoc/>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		// JNI class constructor for handling values from JNI calls.
		internal BarcodeCountScreenRatioForUi(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		// Java method 'valueOf'
		[Register("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi ValueOf(string value)
		{
			// Copies the managed string into a new Java string local reference. The finally below
			// must delete it, or it stays in the thread's local reference table after the call.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString(value);
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi;";
			try
			{
				// Places the single JNI argument on the stack, so the call makes no heap
				// allocation for its arguments.
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_value);
				// Java's valueOf matches constant names exactly. For example, ValueOf("MEDIUM")
				// returns the same constant as Medium, while "Medium" or an unknown name makes
				// Java throw IllegalArgumentException, which surfaces as a managed exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Runs whether or not the Java call threw, so the string reference is released on
				// both paths.
				global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
			}
		}

		// Java method 'values'
		[Register("values", "()[Lcom/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi[] Values()
		{
			// The Java values() call returns a new array local reference. GetArray copies its
			// elements, in Java declaration order, into a new managed array of this type and
			// releases the Java array through TransferLocalRef, so changing the result does not
			// affect the enum.
			return (global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi[])global::Android.Runtime.JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Evsanix.DataCapture.Barcode.Count.UI.BarcodeCountScreenRatioForUi));
		}
		/// <summary>
		/// Binds this type to its JNI class name. Every member above reads through it, so the name
		/// must match the Java class exactly or the first access fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/count/ui/view/BarcodeCountScreenRatioForUi", typeof (BarcodeCountScreenRatioForUi));
	}
}
