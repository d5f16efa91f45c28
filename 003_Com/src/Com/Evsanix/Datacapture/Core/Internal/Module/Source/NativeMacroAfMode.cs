/*
 * Binds the Java enum NativeMacroAfMode so managed code can use three of its constants: Macro,
 * ManualThenContinuous and Off. Each property reads the Java static field of the matching
 * upper-case name through JNI and wraps the result. ValueOf and Values forward to the Java enum's
 * built-in static valueOf and values methods. All JNI access goes through one static
 * JniPeerMembers instance, which caches field and method IDs under their name-and-signature keys.
 * Instances come only from Java references, because the class is sealed and its constructor is
 * internal.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode", DoNotGenerateAcw=true)]
	public sealed class NativeMacroAfMode : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/field[@name='MACRO']"
		[Register ("MACRO")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode Macro {
			get {
				// Field key is the Java constant's name, a dot, then the JNI descriptor of the
				// enum type, which is also the field's type.
				const string __id = "MACRO.Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;";

				// The static field is read anew on every access, and nothing in this getter caches
				// the result.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef hands the field's local reference to the wrapper lookup, which
				// releases it, so repeated reads do not build up local references. The object
				// returned may be an existing wrapper for the same Java constant.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/field[@name='MANUAL_THEN_CONTINUOUS']"
		[Register ("MANUAL_THEN_CONTINUOUS")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode ManualThenContinuous {
			get {
				// MANUAL_THEN_CONTINUOUS keeps Java's underscores. ManualThenContinuous is only
				// the C# spelling of the property.
				const string __id = "MANUAL_THEN_CONTINUOUS.Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/field[@name='OFF']"
		[Register ("OFF")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode Off {
			get {
				// OFF is the Java field name that backs the managed property Off.
				const string __id = "OFF.Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle, for other bindings in the assembly that need this class.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1861:Avoid constant arrays as arguments", Justification = "Required to match Java API")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Routes member lookups on instances through this enum's cached peer members.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The binding runtime uses this class and ThresholdType to tell whether an instance is
			// exactly the bound type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so managed code obtains constants only through the properties, ValueOf or
		/// Values, and the runtime wraps each Java reference it surfaces.
		/// </summary>
		internal NativeMacroAfMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Declared after the members that use it, but as a static readonly field it is initialized
		/// before any getter first reads it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode", typeof (NativeMacroAfMode));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;";
			// Creates a Java copy of the name under a local reference, which must be freed. The
			// finally block below does that whether the call returns or throws.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's enum valueOf matches the exact field name and throws for any name without
				// a constant, and that surfaces here as an exception. For example, ValueOf("OFF")
				// yields the same constant as Off, while ValueOf("Off") fails.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs on both the success path and the exception path, so each call releases its
				// string reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeMacroAfMode']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/source/NativeMacroAfMode;";
			try {
				// The values method takes no arguments, so null is passed in place of an argument
				// array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the returned Java array into a managed array of wrappers in Java
				// declaration order and releases the array's local reference.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeMacroAfMode));
			} finally {
			}
		}

	}
}
