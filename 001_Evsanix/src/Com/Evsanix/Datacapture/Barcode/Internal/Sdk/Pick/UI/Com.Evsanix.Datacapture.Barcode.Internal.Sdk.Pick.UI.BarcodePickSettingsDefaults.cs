/*
 * Exposes boolean defaults that are held on the Java side. Each static property calls a
 * no-argument Java static getter through the shared _members table, identified by a
 * name-and-signature key. Nothing is stored on the .NET side, so each property read is a new JNI
 * call and reflects whatever the Java getter returns at that moment.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickSettingsDefaults']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickSettingsDefaults", DoNotGenerateAcw=true)]
	public sealed partial class BarcodePickSettingsDefaults : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the Java class name, which must match exactly for the getters below to resolve.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickSettingsDefaults", typeof (BarcodePickSettingsDefaults));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static BarcodePickSettingsDefaults Instance {
			get {
				// Reads the Java static INSTANCE field on every access and wraps the returned
				// reference, taking over the local reference.
				return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickSettingsDefaults> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickSettingsDefaults;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		internal BarcodePickSettingsDefaults (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickSettingsDefaults']/method[@name='getCachingEnabled' and count(parameter)=0]"
		public static unsafe bool CachingEnabled {
			[Register ("getCachingEnabled", "()Z", "")]
			get {
				// The key joins the Java getter name with its signature ()Z, meaning no parameters
				// and a boolean result. Null is passed because there are no arguments.
				return _members.StaticMethods.InvokeBooleanMethod ("getCachingEnabled.()Z", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickSettingsDefaults']/method[@name='getHapticsEnabled' and count(parameter)=0]"
		public static unsafe bool HapticsEnabled {
			[Register ("getHapticsEnabled", "()Z", "")]
			get {
				// Same pattern as CachingEnabled: a fresh static call on each read, with no
				// argument array.
				return _members.StaticMethods.InvokeBooleanMethod ("getHapticsEnabled.()Z", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickSettingsDefaults']/method[@name='getSoundEnabled' and count(parameter)=0]"
		public static unsafe bool SoundEnabled {
			[Register ("getSoundEnabled", "()Z", "")]
			get {
				// Also uncached, so code that reads it in a loop pays for a JNI transition each
				// time.
				return _members.StaticMethods.InvokeBooleanMethod ("getSoundEnabled.()Z", null);
			}
		}
	}
}
