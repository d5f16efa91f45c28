/*
 * Exposes a Java static entry point, ensureInitialized, which takes an Android Context and returns
 * nothing. EnsureInitialized passes the context's JNI handle through the shared _members table and
 * blocks until the Java call finishes. Instance reads the Java static INSTANCE field, and the
 * remaining overrides bind this wrapper to its Java class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;


namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Init {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.init']/class[@name='BarcodeLibraryLoader']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/init/BarcodeLibraryLoader", DoNotGenerateAcw=true)]
	public sealed partial class BarcodeLibraryLoader : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/init/BarcodeLibraryLoader", typeof (BarcodeLibraryLoader));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static BarcodeLibraryLoader Instance {
			get {
				// Each access performs a JNI static-field read and wraps the result, taking over
				// the local reference that JNI returned.
				return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Init.BarcodeLibraryLoader> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/barcode/internal/sdk/init/BarcodeLibraryLoader;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		internal BarcodeLibraryLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.init']/class[@name='BarcodeLibraryLoader']/method[@name='ensureInitialized' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("ensureInitialized", "(Landroid/content/Context;)V", "")]
		public static unsafe void EnsureInitialized (global::Android.Content.Context context)
		{
			const string __id = "ensureInitialized.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a null JNI reference rather than being rejected on the
				// .NET side.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// If ensureInitialized throws a Java exception, it surfaces from this call as a
				// managed exception.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps context alive until the Java call returns. Only its raw handle was passed,
				// and collecting the peer could release that handle mid-call.
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
