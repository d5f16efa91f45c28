/*
 * Wraps a Java enum of hint icons with three constants, CHECK, EXCLAMATION_MARK and NONE, so
 * managed code can pass and compare them. Lookups go through one static _members table that ties
 * the Java class name to this type. The constant properties fetch Java static fields, ValueOf and
 * Values call the enum's static methods, and the internal constructor lets only the runtime wrap
 * existing Java references. None counts as a real enum value here; it is not a null reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintIcon']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeHintIcon", DoNotGenerateAcw=true)]
	public sealed class NativeHintIcon : global::Java.Lang.Enum {

		/// <summary>
		/// Each read makes a fresh JNI static field access. The local reference it returns is
		/// handed to GetObject with TransferLocalRef, so the wrapper owns and frees it. The
		/// descriptor after the dot must name this enum type exactly for the field to be found.
		/// </summary>
		[Register ("CHECK")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon Check => global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon> (_members.StaticFields.GetObjectValue ("CHECK.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;").Handle, JniHandleOwnership.TransferLocalRef);

		[Register ("EXCLAMATION_MARK")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon ExclamationMark => global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon> (_members.StaticFields.GetObjectValue ("EXCLAMATION_MARK.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;").Handle, JniHandleOwnership.TransferLocalRef);

		[Register ("NONE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon None => global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon> (_members.StaticFields.GetObjectValue ("NONE.Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;").Handle, JniHandleOwnership.TransferLocalRef);

		/// <summary>
		/// Returns the Java class handle held by _members, replacing the inherited class_ref for
		/// this type.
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
		/// Reports the Java class and managed type this binding stands for. Both are read from
		/// _members, so the Java.Lang.Object base always sees one consistent pair.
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
		/// Used only to wrap a Java reference that already exists, with transfer saying whether
		/// ownership moves to the wrapper. Keeping it internal stops code outside the assembly from
		/// making instances beyond the Java constants.
		/// </summary>
		internal NativeHintIcon (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintIcon']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon ValueOf (string? name)
		{
			// Creates a JNI local string for the name. The finally block below frees it whether
			// valueOf returns or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The name must equal a constant exactly. "EXCLAMATION_MARK" yields
				// ExclamationMark, while "ExclamationMark" or "check" make the Java valueOf throw
				// IllegalArgumentException.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintIcon']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon[]? Values ()
		{
			// Java's values() returns a new array in declaration order each call: Check,
			// ExclamationMark, None. GetArray converts it into a managed array and takes over the
			// local array reference.
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintIcon;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon[]?)JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintIcon));
		}

		/// <summary>
		/// Initialized before first use even though it comes last, since the members above only
		/// read it when invoked.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeHintIcon", typeof (NativeHintIcon));
	}
}
