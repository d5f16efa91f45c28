/*
 * Binds a Java class to .NET without exposing any of its methods; only the plumbing that ties the
 * wrapper to its Java class is present. _members resolves the class by name, class_ref returns its
 * cached JNI handle, and the overrides let the Java.Lang.Object base identify this type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;


namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsExtensionsKt']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsExtensionsKt", DoNotGenerateAcw=true)]
	public sealed partial class BarcodePickViewSettingsExtensionsKt : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsExtensionsKt", typeof (BarcodePickViewSettingsExtensionsKt));

		internal static new IntPtr class_ref {
			// Hides the base class_ref, so code using this type gets this Java class's handle
			// rather than the handle for java.lang.Object.
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java object rather than creating one; transfer controls who owns the
		/// passed reference.
		/// </summary>
		internal BarcodePickViewSettingsExtensionsKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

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

	}
}
