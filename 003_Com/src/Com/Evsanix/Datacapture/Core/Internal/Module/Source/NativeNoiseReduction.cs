/*
 * Binds the Java enum NativeNoiseReduction to managed code through three constants, Fast,
 * HighQuality and Off, together with lookup by name and a listing of values. Each property reads
 * the Java static field that has the same upper-case name and wraps that field. ValueOf and Values
 * forward to the enum's static valueOf and values methods. Every JNI access goes through one
 * static JniPeerMembers instance, which caches field and method IDs under their name-and-signature
 * keys. Managed code never constructs values itself, because the runtime creates wrappers from
 * Java references through the internal constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeNoiseReduction']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction", DoNotGenerateAcw=true)]
	public sealed class NativeNoiseReduction : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeNoiseReduction']/field[@name='FAST']"
		[Register ("FAST")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction Fast {
			get {
				// The key is the field name, a dot, and the enum's JNI type descriptor. A typo
				// here fails only at run time, when the field lookup is made.
				const string __id = "FAST.Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;";

				// Performs a JNI static-field read on each access, with no caching in this getter.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// The local reference from the read is handed over and released by the wrapper
				// lookup, which may return an existing wrapper for this Java constant.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeNoiseReduction']/field[@name='HIGH_QUALITY']"
		[Register ("HIGH_QUALITY")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction HighQuality {
			get {
				// HIGH_QUALITY keeps Java's underscore, and HighQuality is only the C# name.
				const string __id = "HIGH_QUALITY.Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeNoiseReduction']/field[@name='OFF']"
		[Register ("OFF")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction Off {
			get {
				const string __id = "OFF.Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;";

				// Reads the OFF field of this enum. That field is separate from the OFF fields of
				// the other enums in this namespace.
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle, for other bindings in the assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1861:Avoid constant arrays as arguments", Justification = "Required to match Java API")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Instances resolve JNI members through this enum's shared peer members.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this lets the runtime tell whether an instance is
			// exactly the bound type or a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only the runtime creates instances, wrapping a Java reference according to the transfer
		/// mode.
		/// </summary>
		internal NativeNoiseReduction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Static initialization happens before the getters above first read this field, even
		/// though it is declared after them.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction", typeof (NativeNoiseReduction));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeNoiseReduction']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;";
			// The Java string created here is a local reference and must be deleted, which the
			// finally block does.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The name must match a Java field name exactly. ValueOf("HIGH_QUALITY") returns
				// the HighQuality constant, while ValueOf("HighQuality") makes Java's valueOf
				// throw.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the string reference even when valueOf throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeNoiseReduction']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/source/NativeNoiseReduction;";
			try {
				// Calls the static values method with no argument array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Yields a managed array of wrappers in Java declaration order, and
				// TransferLocalRef releases the Java array reference after conversion.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeNoiseReduction));
			} finally {
			}
		}

	}
}
