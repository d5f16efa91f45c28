/*
 * Binds the Java enum NativeVideoAspectRatio so managed code can use its constants Auto,
 * FourToThree and SixteenToNine. Each property reads the Java static field of the upper-case name
 * over JNI and wraps it. ValueOf and Values call the enum's static valueOf and values methods. One
 * static JniPeerMembers instance caches every field and method ID the class uses. Because the
 * class is sealed and its constructor internal, every instance is a runtime-made wrapper around a
 * Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeVideoAspectRatio']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio", DoNotGenerateAcw=true)]
	public sealed class NativeVideoAspectRatio : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeVideoAspectRatio']/field[@name='AUTO']"
		[Register ("AUTO")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio Auto {
			get {
				// Key for the AUTO field: the name, a dot, then the enum's JNI descriptor.
				const string __id = "AUTO.Lcom/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio;";

				// The static field is read again on each access, and nothing caches it here.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef lets the lookup release the field's local reference. The result
				// may be an existing wrapper for the same constant.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeVideoAspectRatio']/field[@name='FOUR_TO_THREE']"
		[Register ("FOUR_TO_THREE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio FourToThree {
			get {
				// FOUR_TO_THREE is the Java field name, and FourToThree is only the managed
				// spelling.
				const string __id = "FOUR_TO_THREE.Lcom/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeVideoAspectRatio']/field[@name='SIXTEEN_TO_NINE']"
		[Register ("SIXTEEN_TO_NINE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio SixteenToNine {
			get {
				// SIXTEEN_TO_NINE likewise backs SixteenToNine.
				const string __id = "SIXTEEN_TO_NINE.Lcom/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle for other bindings in the assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1861:Avoid constant arrays as arguments", Justification = "Required to match Java API")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Routes member lookups on instances through this enum's cached IDs.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Paired with ThresholdType so the runtime can tell an instance of exactly this type
			// from a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference for the runtime. The transfer mode says who owns that reference
		/// afterwards.
		/// </summary>
		internal NativeVideoAspectRatio (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Initialized before any getter above first uses it, even though it is declared after
		/// them.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio", typeof (NativeVideoAspectRatio));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeVideoAspectRatio']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio;";
			// Makes a Java string under a local reference, which the finally block deletes.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Lookup uses the exact Java name. ValueOf("SIXTEEN_TO_NINE") returns
				// SixteenToNine, while ValueOf("16:9") or ValueOf("SixteenToNine") throws in
				// Java's valueOf.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the string reference whether or not valueOf throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeVideoAspectRatio']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/source/NativeVideoAspectRatio;";
			try {
				// The parameterless values method is called with a null argument array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array into a managed array of wrappers in Java declaration
				// order and releases the array's local reference.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeVideoAspectRatio));
			} finally {
			}
		}

	}
}
