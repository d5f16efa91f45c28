/*
 * Exposes a Java enum that names how the barcode filter overlay highlights barcodes. The one
 * constant bound as a property is BRUSH, which BarcodeFilterHighlightSettings.HighlightType can
 * return and _setHighlightType can store. Brush, ValueOf and Values all resolve through the shared
 * _members table, and each wrapper takes ownership of the local reference Java returns. Values
 * reflects every constant the Java enum declares.
 */
using System;
using System.Linq;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.UI.Style;

namespace Evsanix.DataCapture.Barcode.Filter.UI.Overlay
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.filter.ui.overlay']/class[@name='BarcodeFilterHighlightType']"
	[Register("com/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType", DoNotGenerateAcw = true)]
	public sealed class BarcodeFilterHighlightType : global::Java.Lang.Enum
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.barcode.filter.ui.overlay']/class[@name='BarcodeFilterHighlightType']/field[@name='BRUSH']"
		[Register ("BRUSH")]
		public static global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType Brush {
			get {
				// Reads the BRUSH static field on each access. This Brush property takes its name
				// from the Java constant and is a different member from the Core style Brush class
				// imported above.
				const string __id = "BRUSH.Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef lets the wrapper own and free the local reference Java
				// returned.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Native handle of the Java class, taken from _members; the new modifier hides the base
		/// class's class_ref.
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
		internal BarcodeFilterHighlightType(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.filter.ui.overlay']/class[@name='BarcodeFilterHighlightType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType ValueOf(string name)
		{
			// Turns the name into a new Java string local reference, which the finally deletes
			// whether or not valueOf throws.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;";
			try
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Matching is exact and case-sensitive. ValueOf("BRUSH") yields the same constant
				// as Brush, while "Brush" makes Java throw IllegalArgumentException.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.filter.ui.overlay']/class[@name='BarcodeFilterHighlightType']/method[@name='values' and count(parameter)=0]"
		[Register("values", "()[Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType[] Values()
		{
			// Copies the array from Java's values() into a new managed array in declaration order
			// and releases the Java array reference. Each call returns a fresh array, so changing
			// it does not affect the enum.
			return (global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType));
		}
		
		/// <summary>
		/// Binds this enum wrapper to its JNI class name; every field and method lookup above
		/// depends on it matching the Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType", typeof (BarcodeFilterHighlightType));
	}
}
