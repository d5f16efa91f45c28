/*
 * Lets managed code call static Java methods on the registered Java class
 * `BarcodePickViewSettingsDefaultsKt` through JNI. Each public method takes a
 * `BarcodePickViewSettingsDefaults` peer and passes its Java handle, or a null reference if the
 * argument is null. It looks up a static method by name and JNI signature and returns that
 * method's boolean or float result. All calls share one `JniPeerMembers` instance, which resolves
 * the Java class and caches method lookups.
 */
namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI {
	/// <summary>
	/// `DoNotGenerateAcw=true` means no Java callable wrapper is generated, so the Java class with
	/// this exact name must already exist in the app.
	/// </summary>
	[Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaultsKt", DoNotGenerateAcw=true)]
	public sealed class BarcodePickViewSettingsDefaultsKt : Java.Lang.Object {
		/// <summary>
		/// The Java class name here must match the Register attribute above. Every static call and
		/// the `Threshold*` overrides go through this single instance.
		/// </summary>
		private static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaultsKt", typeof (BarcodePickViewSettingsDefaultsKt));

		/// <summary>
		/// Gives the raw JNI class handle held by `_members`, for other binding code in the
		/// assembly.
		/// </summary>
		internal static new System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared `_members` lets the base `Java.Lang.Object` run instance and static
		/// JNI calls against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// The runtime compares this class handle and the type below to decide whether a call goes
		/// straight to Java or through a managed override.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// The runtime calls this when it wraps an existing Java object. `transfer` says whether
		/// the wrapper takes over the passed JNI reference.
		/// </summary>
		internal BarcodePickViewSettingsDefaultsKt (System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Android.Runtime.Register ("getDrawDebugInfo", "(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)Z", "")]
		public static unsafe bool GetDrawDebugInfo (Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickViewSettingsDefaults? obj)
		{
			// The id joins the Java method name and its JNI signature with a dot. `Z` marks a
			// boolean return, and it must match the Java method or the lookup fails.
			const string __id = "getDrawDebugInfo.(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)Z";
			try {
				// A null argument becomes `IntPtr.Zero`, so Java receives null rather than the
				// call failing on the managed side.
				var __p0 = new Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				// `&__p0` points at a stack local, which is why the method is `unsafe`. The Java
				// method gets exactly one argument.
				return _members.StaticMethods.InvokeBooleanMethod (__id, &__p0);
			} finally {
				// Keeps `obj` reachable until the Java call returns, so the managed peer is not
				// collected while Java still uses its handle.
				global::System.GC.KeepAlive (obj);
			}
		}

		[Android.Runtime.Register ("getIconPaddingForDotStyle", "(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F", "")]
		public static unsafe float GetIconPaddingForDotStyle (Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickViewSettingsDefaults? obj)
		{
			// `F` in the signature is a Java float, which is returned as a C# `float` by
			// `InvokeSingleMethod`.
			const string __id = "getIconPaddingForDotStyle.(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F";
			try {
				var __p0 = new Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				return _members.StaticMethods.InvokeSingleMethod (__id, &__p0);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		[Android.Runtime.Register ("getIconPaddingForRectangularStyle", "(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F", "")]
		public static unsafe float GetIconPaddingForRectangularStyle (Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickViewSettingsDefaults? obj)
		{
			// This call follows the same marshalling and keep-alive steps as the dot-style getter
			// and differs only in the Java method it names.
			const string __id = "getIconPaddingForRectangularStyle.(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F";
			try {
				var __p0 = new Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				return _members.StaticMethods.InvokeSingleMethod (__id, &__p0);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		[Android.Runtime.Register ("getIconSizeForDotStyle", "(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F", "")]
		public static unsafe float GetIconSizeForDotStyle (Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickViewSettingsDefaults? obj)
		{
			// A null `obj` is passed on as a Java null, so what happens with a null argument
			// depends on the Java method.
			const string __id = "getIconSizeForDotStyle.(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F";
			try {
				var __p0 = new Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				return _members.StaticMethods.InvokeSingleMethod (__id, &__p0);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		[Android.Runtime.Register ("getIconSizeForRectangularStyle", "(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F", "")]
		public static unsafe float GetIconSizeForRectangularStyle (Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickViewSettingsDefaults? obj)
		{
			// Any exception thrown by the Java method surfaces from the invoke call, and the
			// `finally` still keeps `obj` alive.
			const string __id = "getIconSizeForRectangularStyle.(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F";
			try {
				var __p0 = new Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				return _members.StaticMethods.InvokeSingleMethod (__id, &__p0);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		[Android.Runtime.Register ("getTapAreaMinSize", "(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F", "")]
		public static unsafe float GetTapAreaMinSize (Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Pick.UI.BarcodePickViewSettingsDefaults? obj)
		{
			// This method looks up `getTapAreaMinSize` with the same one-argument float signature
			// as the icon getters.
			const string __id = "getTapAreaMinSize.(Lcom/evsanix/datacapture/barcode/internal/sdk/pick/ui/BarcodePickViewSettingsDefaults;)F";
			try {
				var __p0 = new Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				return _members.StaticMethods.InvokeSingleMethod (__id, &__p0);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

	}
}
