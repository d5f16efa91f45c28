/*
 * Exposes a Java enum of hint heights to managed code as a sealed wrapper with two constants,
 * NORMAL and TALLER. Every member resolves through the shared static _members table, which binds
 * the Java class name to this managed type. The constant properties read Java static fields, while
 * ValueOf and Values call the enum's static Java methods. User code never builds instances; the
 * runtime creates them through the internal handle constructor whenever a Java reference of this
 * enum type has to appear as a managed object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintHeight']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeHintHeight", DoNotGenerateAcw=true)]
	public sealed class NativeHintHeight : global::Java.Lang.Enum {

		/// <summary>
		/// Reads the Java static field again on every access instead of caching it. The local
		/// reference is passed with TransferLocalRef, so GetObject takes ownership of it and the
		/// caller must not delete it. The text after the dot is the JNI field type, so both the
		/// field name and the type must match the Java class or the lookup fails.
		/// </summary>
		[Register ("NORMAL")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight Normal => global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight> (_members.StaticFields.GetObjectValue ("NORMAL.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintHeight;").Handle, JniHandleOwnership.TransferLocalRef);

		[Register ("TALLER")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight Taller => global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight> (_members.StaticFields.GetObjectValue ("TALLER.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintHeight;").Handle, JniHandleOwnership.TransferLocalRef);

		/// <summary>
		/// Handle of the Java class that _members resolved. It hides the base class_ref so that
		/// binding code asking this type for its class gets the enum's class.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this binding covers. Both come from _members, so they always agree.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, and transfer decides who owns that reference
		/// afterwards. Because the constructor is internal, only binding code can make instances,
		/// so the values stay limited to the Java constants.
		/// </summary>
		internal NativeHintHeight (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintHeight']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintHeight;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight ValueOf (string? name)
		{
			// Copies the managed string into a new JNI local reference. The finally block deletes
			// it even when the Java call throws, so repeated calls do not fill the local reference
			// table.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's valueOf matches the name exactly and is case-sensitive. For example,
				// "TALLER" returns Taller, but "Taller" makes Java throw IllegalArgumentException,
				// which reaches the caller as an exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintHeight;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintHeight']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintHeight;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight[]? Values ()
		{
			// Java's values() builds a new array in declaration order on every call, so Normal
			// comes before Taller. JNIEnv.GetArray copies it into a managed array and takes
			// ownership of the local array reference.
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintHeight;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight[]?)JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintHeight));
		}

		/// <summary>
		/// Although it is declared last, this field is set before any member above uses it, because
		/// those members are methods and properties that read it only when called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeHintHeight", typeof (NativeHintHeight));
	}
}
