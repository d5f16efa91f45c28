/*
 * Binds the Java enum NativeRegionStrategy for managed code through five constants: Area, Default,
 * MatchWithScanArea, Point and Spot. Every constant property reads the Java static field of the
 * matching upper-case name over JNI and wraps the result in a NativeRegionStrategy. ValueOf
 * resolves a constant from its exact Java name, and Values returns all constants through the
 * enum's built-in values method. A single static JniPeerMembers instance, keyed by the Java class
 * name, caches the field and method IDs used by every member. The class is sealed, and its
 * internal constructor limits creation to wrappers the runtime builds around Java references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy", DoNotGenerateAcw=true)]
	public sealed class NativeRegionStrategy : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']/field[@name='AREA']"
		[Register ("AREA")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy Area {
			get {
				// Field key, made of the Java constant name, a dot, and the JNI descriptor of the
				// enum type.
				const string __id = "AREA.Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;";

				// Reads the static field on each access. Nothing here caches the wrapper.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef passes the field's local reference to the lookup, which
				// releases it. The result may be a wrapper already created for the same constant.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']/field[@name='DEFAULT']"
		[Register ("DEFAULT")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy Default {
			get {
				// The Java field DEFAULT backs the managed property Default.
				const string __id = "DEFAULT.Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']/field[@name='MATCH_WITH_SCAN_AREA']"
		[Register ("MATCH_WITH_SCAN_AREA")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy MatchWithScanArea {
			get {
				// MATCH_WITH_SCAN_AREA keeps its underscores on the Java side, and
				// MatchWithScanArea is only the managed spelling.
				const string __id = "MATCH_WITH_SCAN_AREA.Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']/field[@name='POINT']"
		[Register ("POINT")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy Point {
			get {
				// Key for the POINT field. Apart from the key, it follows the same read-and-wrap
				// steps as the other getters.
				const string __id = "POINT.Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']/field[@name='SPOT']"
		[Register ("SPOT")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy Spot {
			get {
				// Key for the SPOT field.
				const string __id = "SPOT.Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy> (__v.Handle, JniHandleOwnership.TransferLocalRef);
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
			// The binding runtime compares instances against this class and ThresholdType to tell
			// the bound type apart from managed subclasses.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal constructor for runtime-created wrappers. The transfer mode decides who owns
		/// the given reference.
		/// </summary>
		internal NativeRegionStrategy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Although declared late, this static field is initialized before any getter above first
		/// reads it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy", typeof (NativeRegionStrategy));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;";
			// Allocates a Java string under a local reference, which the finally block deletes
			// whatever the outcome.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's valueOf needs the exact field name. ValueOf("MATCH_WITH_SCAN_AREA")
				// returns MatchWithScanArea, while ValueOf("MatchWithScanArea") throws because no
				// Java constant has that name.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant and releases its local reference through
				// TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether valueOf succeeds or throws, so the string reference never outlives
				// the call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.source']/class[@name='NativeRegionStrategy']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy[] Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/source/NativeRegionStrategy;";
			try {
				// The values method has no parameters, so no argument array is passed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array into a managed array of wrappers that keeps Java
				// declaration order, and frees the array's local reference.
				return (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeRegionStrategy));
			} finally {
			}
		}

	}
}
