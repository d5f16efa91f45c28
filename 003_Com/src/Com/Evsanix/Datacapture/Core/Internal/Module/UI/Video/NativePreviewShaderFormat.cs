/*
 * Binds a Java enum with the three constants BI_PLANAR_YUV, OES_EXTERNAL and RGBA. Each constant
 * property reads the Java static field through JNI on every access and wraps it as a managed peer.
 * ValueOf and Values call the enum's static Java methods, and all lookups go through the single
 * _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;
namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/class[@name='NativePreviewShaderFormat']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat", DoNotGenerateAcw=true)]
	public sealed class NativePreviewShaderFormat : global::Java.Lang.Enum {

		/// <summary>
		/// Reads the static field on each access; TransferLocalRef hands the local reference from
		/// GetObjectValue to the returned wrapper.
		/// </summary>
		[Register ("BI_PLANAR_YUV")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat? BiPlanarYuv {
			get {
				const string __id = "BI_PLANAR_YUV.Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same field read as BiPlanarYuv, for OES_EXTERNAL.
		/// </summary>
		[Register ("OES_EXTERNAL")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat? OesExternal {
			get {
				const string __id = "OES_EXTERNAL.Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same field read as BiPlanarYuv, for RGBA.
		/// </summary>
		[Register ("RGBA")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat? Rgba {
			get {
				const string __id = "RGBA.Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so .NET code obtains instances only from the constant properties, ValueOf or
		/// Values.
		/// </summary>
		internal NativePreviewShaderFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Looks up a constant by its exact Java name. For example, ValueOf("RGBA") yields the same
		/// Java constant as Rgba, while Java's enum valueOf throws for a name that matches no
		/// constant.
		/// </summary>
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat? ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
			// Creates a Java string holding name; the finally deletes it even when valueOf throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Calls Java's values() and builds a managed array of peers from the returned Java array,
		/// in the enum's declaration order.
		/// </summary>
		[Register ("values", "()[Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat[]? Values ()
		{
			const string __id = "values.()[Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat));
		}

		/// <summary>
		/// Member table keyed by the Java enum's class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat", typeof (NativePreviewShaderFormat));
	}
}
