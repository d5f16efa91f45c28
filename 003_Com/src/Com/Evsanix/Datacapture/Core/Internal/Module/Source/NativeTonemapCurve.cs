/*
 * Binds the Java enum NativeTonemapCurve for managed code through four constants: Gamma22, Linear,
 * None and Srgb. Each property fetches the Java static field of the matching upper-case name
 * through JNI and wraps it. ValueOf and Values forward to the enum's standard static valueOf and
 * values methods. All lookups share one static JniPeerMembers instance, which caches IDs under
 * name-and-signature keys. The sealed class can only be instantiated through its internal
 * constructor, so values always originate from Java references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeTonemapCurve']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve", DoNotGenerateAcw=true)]
	public sealed class NativeTonemapCurve : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeTonemapCurve']/field[@name='GAMMA22']"
		[Register ("GAMMA22")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve Gamma22 {
			get {
				// Key made of the field name GAMMA22, a dot, and the enum's JNI descriptor. The
				// managed property is spelled Gamma22.
				const string __id = "GAMMA22.Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;";

				// A fresh JNI static-field read is made on every access.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// The lookup takes over the local reference and releases it, and may return an
				// existing wrapper for this constant.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeTonemapCurve']/field[@name='LINEAR']"
		[Register ("LINEAR")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve Linear {
			get {
				// LINEAR is the Java field that backs Linear.
				const string __id = "LINEAR.Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeTonemapCurve']/field[@name='NONE']"
		[Register ("NONE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve None {
			get {
				// NONE is a Java field of this enum. It backs the managed property None and is not
				// a managed null.
				const string __id = "NONE.Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeTonemapCurve']/field[@name='SRGB']"
		[Register ("SRGB")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve Srgb {
			get {
				// SRGB is the Java field name, and Srgb is its managed spelling.
				const string __id = "SRGB.Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve> (__v.Handle, JniHandleOwnership.TransferLocalRef);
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
			// Makes instance member lookups use this enum's cached IDs.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The runtime uses this class and ThresholdType to tell whether an instance is exactly
			// this bound type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used only by the runtime to wrap a Java reference according to the transfer mode.
		/// </summary>
		internal NativeTonemapCurve (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Initialized before the getters above first read it, despite its position in the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve", typeof (NativeTonemapCurve));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeTonemapCurve']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;";
			// Creates a Java string under a local reference, which is deleted in the finally
			// block.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Names must match the Java fields exactly. ValueOf("GAMMA22") returns Gamma22,
				// while ValueOf("Gamma22") throws because Java's valueOf matches names
				// case-sensitively.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the string reference on both the success path and the exception path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeTonemapCurve']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/source/NativeTonemapCurve;";
			try {
				// Calls the parameterless values method, passing null for the arguments.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Builds a managed array of wrappers in Java declaration order and releases the
				// Java array reference.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeTonemapCurve));
			} finally {
			}
		}

	}
}
