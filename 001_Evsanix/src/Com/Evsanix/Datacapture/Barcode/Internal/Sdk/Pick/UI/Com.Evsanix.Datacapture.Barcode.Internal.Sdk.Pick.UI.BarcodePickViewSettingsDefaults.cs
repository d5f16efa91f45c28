/*
 * Supplies default values for a pick view's settings by reading them from a Java class. Text
 * defaults come back as .NET strings and flag defaults as booleans. Each static property calls a
 * no-argument Java static getter through the shared _members table, identified by a
 * name-and-signature key. No copy is kept on the .NET side, so every read crosses JNI again.
 * Instance fetches the Java singleton from the static INSTANCE field, and the remaining overrides
 * bind this wrapper to its Java class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;


namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults", DoNotGenerateAcw=true)]
	public sealed partial class BarcodePickViewSettingsDefaults : global::Java.Lang.Object {
		/// <summary>
		/// Every getter below resolves its method ID through this table. The table looks up the
		/// Java class by the name given here and caches IDs per key string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults", typeof (BarcodePickViewSettingsDefaults));

		[global::Android.Runtime.Register ("INSTANCE")]
		public static BarcodePickViewSettingsDefaults Instance {
			get {
				// The key pairs the field name INSTANCE with its JNI descriptor. The returned
				// local reference is handed to the wrapper, which releases it.
				return global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickViewSettingsDefaults> (_members.StaticFields.GetObjectValue ("INSTANCE.Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object rather than creating one from .NET.
		/// </summary>
		internal BarcodePickViewSettingsDefaults (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The Java.Lang.Object base uses this class handle, together with ThresholdType, when
			// choosing how to dispatch Java calls for instances of this type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getInitialGuidelineText' and count(parameter)=0]"
		public static unsafe string InitialGuidelineText {
			[Register ("getInitialGuidelineText", "()Ljava/lang/String;", "")]
			get {
				// The signature ()Ljava/lang/String; marks a no-argument getter that returns a
				// Java String. JNIEnv.GetString copies it into a .NET string, releases the local
				// reference, and yields null when Java returns null.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getInitialGuidelineText.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getLoadingDialogText' and count(parameter)=0]"
		public static unsafe string LoadingDialogText {
			[Register ("getLoadingDialogText", "()Ljava/lang/String;", "")]
			get {
				// Uses the same conversion as InitialGuidelineText. The text is fetched again on
				// each read, so if the Java side's default changes, later reads see the new value.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getLoadingDialogText.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getMoveCloserGuidelineText' and count(parameter)=0]"
		public static unsafe string MoveCloserGuidelineText {
			[Register ("getMoveCloserGuidelineText", "()Ljava/lang/String;", "")]
			get {
				// Like the other text defaults, this returns null rather than an empty string when
				// the Java getter returns null.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getMoveCloserGuidelineText.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getOnFirstItemPickCompletedHintText' and count(parameter)=0]"
		public static unsafe string OnFirstItemPickCompletedHintText {
			[Register ("getOnFirstItemPickCompletedHintText", "()Ljava/lang/String;", "")]
			get {
				// The id string must match the Java getter's name and signature exactly. A
				// mismatch fails at method lookup when the property is first read, not when the
				// class loads.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getOnFirstItemPickCompletedHintText.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getOnFirstItemToPickFoundHintText' and count(parameter)=0]"
		public static unsafe string OnFirstItemToPickFoundHintText {
			[Register ("getOnFirstItemToPickFoundHintText", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getOnFirstItemToPickFoundHintText.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getOnFirstItemUnpickCompletedHintText' and count(parameter)=0]"
		public static unsafe string OnFirstItemUnpickCompletedHintText {
			[Register ("getOnFirstItemUnpickCompletedHintText", "()Ljava/lang/String;", "")]
			get {
				// Each hint text is a separate static call, so reading several of them costs one
				// JNI round trip apiece.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getOnFirstItemUnpickCompletedHintText.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getOnFirstUnmarkedItemPickCompletedHintText' and count(parameter)=0]"
		public static unsafe string OnFirstUnmarkedItemPickCompletedHintText {
			[Register ("getOnFirstUnmarkedItemPickCompletedHintText", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getOnFirstUnmarkedItemPickCompletedHintText.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getShowFinishButton' and count(parameter)=0]"
		public static unsafe bool ShowFinishButton {
			[Register ("getShowFinishButton", "()Z", "")]
			get {
				// The signature ()Z marks a no-argument getter returning a Java boolean, which
				// arrives here as a .NET bool. Null is passed because no argument array is needed.
				return _members.StaticMethods.InvokeBooleanMethod ("getShowFinishButton.()Z", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getShowGuidelines' and count(parameter)=0]"
		public static unsafe bool ShowGuidelines {
			[Register ("getShowGuidelines", "()Z", "")]
			get {
				// Like ShowFinishButton, this flag is read fresh from Java on every access.
				return _members.StaticMethods.InvokeBooleanMethod ("getShowGuidelines.()Z", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getShowHints' and count(parameter)=0]"
		public static unsafe bool ShowHints {
			[Register ("getShowHints", "()Z", "")]
			get {
				// If the getter throws a Java exception, it surfaces here as a managed exception
				// instead of a value.
				return _members.StaticMethods.InvokeBooleanMethod ("getShowHints.()Z", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getShowLoadingDialog' and count(parameter)=0]"
		public static unsafe bool ShowLoadingDialog {
			[Register ("getShowLoadingDialog", "()Z", "")]
			get {
				// This flag is separate from LoadingDialogText; reading one does not fetch the
				// other.
				return _members.StaticMethods.InvokeBooleanMethod ("getShowLoadingDialog.()Z", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.pick.ui']/class[@name='BarcodePickViewSettingsDefaults']/method[@name='getShowPauseButton' and count(parameter)=0]"
		public static unsafe bool ShowPauseButton {
			[Register ("getShowPauseButton", "()Z", "")]
			get {
				// Reading this flag triggers no other Java call; the value is whatever
				// getShowPauseButton returns at the moment of the read.
				return _members.StaticMethods.InvokeBooleanMethod ("getShowPauseButton.()Z", null);
			}
		}
	}
}
