/*
 * Exposes a Java overlay class to .NET as an abstract peer type. Managed subclasses implement its
 * members, and managed code can call its static Java factories and default-brush lookups. Calls
 * from Java reach managed code through pairs of static methods. A Get…Handler method lazily
 * creates a delegate and caches it in a cb_ field. The n_ method that delegate wraps finds the
 * managed peer for the incoming JNI handle and forwards to the matching abstract member. Calls
 * from managed code to the Java statics go through the shared _members table, which every part of
 * the class uses to find the Java class and its methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.internal.module.ui']/class[@name='NativeSparkScanOverlay']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlay", DoNotGenerateAcw=true)]
	public abstract class NativeSparkScanOverlay : global::Java.Lang.Object
	{
		/// <summary>
		/// Cached delegates, one per Java-callable member. Each starts null and is filled on the
		/// first request to its Get…Handler method. Later requests return the same instance.
		/// Keeping it in a static field keeps the delegate reachable for as long as the type is
		/// loaded.
		/// </summary>
		private static global::System.Delegate? cb_getBrushForRecognizedBarcodes;
		private static global::System.Delegate? cb_setBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
		private static global::System.Delegate? cb_getShouldDrawViewFinder;
		private static global::System.Delegate? cb_setShouldDrawViewFinder_Z;
		private static global::System.Delegate? cb_getShouldShowScanAreaGuides;
		private static global::System.Delegate? cb_setShouldShowScanAreaGuides_Z;
		private static global::System.Delegate? cb_getStyle;
		private static global::System.Delegate? cb_asDataCaptureOverlay;
		private static global::System.Delegate? cb_enableSingleScanMode_Z;
		private static global::System.Delegate? cb_hideMiniPreview;
		private static global::System.Delegate? cb_onErrorFeedbackEmitted;
		private static global::System.Delegate? cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
		private static global::System.Delegate? cb_setBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
		/// <summary>
		/// Maps to the Java getter and setter named in the Register attributes. The third argument
		/// of each attribute names the static method that supplies the delegate Java calls into.
		/// </summary>
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? BrushForRecognizedBarcodes {
			[Register ("getBrushForRecognizedBarcodes", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetBrushForRecognizedBarcodesHandler")]
			get;
			[Register ("setBrushForRecognizedBarcodes", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")] set;
		}

		/// <summary>
		/// The Java signature "()Z" is a boolean getter and "(Z)V" a boolean setter. The bool
		/// passes through the handlers without any wrapping.
		/// </summary>
		public abstract bool ShouldDrawViewFinder {
			[Register ("getShouldDrawViewFinder", "()Z", "GetGetShouldDrawViewFinderHandler")]
			get;
			[Register ("setShouldDrawViewFinder", "(Z)V", "GetSetShouldDrawViewFinder_ZHandler")] set;
		}

		/// <summary>
		/// Same boolean getter and setter pattern as ShouldDrawViewFinder, routed through its own
		/// pair of cached handlers.
		/// </summary>
		public abstract bool ShouldShowScanAreaGuides {
			[Register ("getShouldShowScanAreaGuides", "()Z", "GetGetShouldShowScanAreaGuidesHandler")]
			get;
			[Register ("setShouldShowScanAreaGuides", "(Z)V", "GetSetShouldShowScanAreaGuides_ZHandler")] set;
		}

		/// <summary>
		/// Only a getter is registered, so Java can read the style through this peer but has no
		/// setter to call.
		/// </summary>
		public abstract global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlayStyle Style {
			[Register ("getStyle", "()Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlayStyle;", "GetGetStyleHandler")] get;
		}

		/// <summary>
		/// Returns this overlay as the more general data-capture overlay type. The
		/// n_AsDataCaptureOverlay handler converts the result into a JNI local reference for the
		/// Java caller.
		/// </summary>
		[Register ("asDataCaptureOverlay", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;", "GetAsDataCaptureOverlayHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.NativeDataCaptureOverlay? AsDataCaptureOverlay ();

		/// <summary>
		/// p0 is the boolean from the Java "(Z)V" signature. It is forwarded unchanged by
		/// n_EnableSingleScanMode_Z.
		/// </summary>
		[Register ("enableSingleScanMode", "(Z)V", "GetEnableSingleScanMode_ZHandler")]
		public abstract void EnableSingleScanMode (bool p0);

		[Register ("hideMiniPreview", "()V", "GetHideMiniPreviewHandler")]
		public abstract void HideMiniPreview ();

		/// <summary>
		/// Takes no arguments and returns nothing. Java invokes it through the
		/// n_OnErrorFeedbackEmitted handler, which only looks up the peer and calls this method.
		/// </summary>
		[Register ("onErrorFeedbackEmitted", "()V", "GetOnErrorFeedbackEmittedHandler")]
		public abstract void OnErrorFeedbackEmitted ();

		/// <summary>
		/// The brush argument may arrive as null when Java passes null. The handler hands it on
		/// without checking.
		/// </summary>
		[Register ("setBrushForErrorBarcodes", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")]
		public abstract void SetBrushForErrorBarcodes (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? p0);

		[Register ("setBrushForLocalizedOnlyBarcodes", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")]
		public abstract void SetBrushForLocalizedOnlyBarcodes (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? p0);
		
		/// <summary>
		/// The new modifier hides the base member, so code inside this type gets the JNI class
		/// handle of this Java class rather than the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning _members makes the base Java.Lang.Object machinery look up fields and methods
		/// on this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Gives the binding runtime the JNI class handle that corresponds to this level of the
			// type hierarchy.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type paired with ThresholdClass, read from the same _members table.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists. transfer says whether this peer
		/// takes over the passed reference or leaves it with the caller.
		/// </summary>
		protected NativeSparkScanOverlay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe NativeSparkScanOverlay () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java instance is already bound to this peer, so creating
			// another would leave two Java objects for one managed object.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than this class lets a managed subclass instantiate the
			// Java type that matches it. The "()V" signature selects the Java no-argument
			// constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is attached before FinishCreateInstance, so the Java constructor runs
			// against an object already tied to this peer. TransferLocalRef means the peer takes
			// ownership of the local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction by running the Java constructor with no arguments, matching
			// the "()V" signature.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		private static Delegate GetGetBrushForRecognizedBarcodesHandler ()
		{
			// Builds the delegate only on the first call. _JniMarshal_PP_L is the delegate shape
			// for two pointer arguments returning an object reference.
			if (cb_getBrushForRecognizedBarcodes == null)
				cb_getBrushForRecognizedBarcodes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBrushForRecognizedBarcodes);
			return cb_getBrushForRecognizedBarcodes;
		}

		/// <summary>
		/// jnienv and native__this come from the Java call. The return value is a JNI reference for
		/// Java to receive.
		/// </summary>
		private static IntPtr n_GetBrushForRecognizedBarcodes (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the caller's reference untouched. The ! asserts that a managed
			// peer exists for native__this.
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle produces a fresh local reference, because Java expects a reference
			// it owns, not the managed wrapper's handle.
			return JNIEnv.ToLocalJniHandle (__this.BrushForRecognizedBarcodes);
		}

		private static Delegate GetSetBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
		{
			// _JniMarshal_PPL_V fits two pointers plus one object argument with no return value,
			// matching the "(L…;)V" setter signature.
			if (cb_setBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
				cb_setBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_);
			return cb_setBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
		}

		/// <summary>
		/// native_p0 is the raw JNI reference to the brush passed from Java.
		/// </summary>
		private static void n_SetBrushForRecognizedBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The brush is wrapped with DoNotTransfer because the reference still belongs to the
			// Java caller. The nullable type allows Java to pass null.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BrushForRecognizedBarcodes = p0;
		}

		private static Delegate GetGetShouldDrawViewFinderHandler ()
		{
			// _JniMarshal_PP_Z is the delegate shape for a boolean result with no extra arguments.
			if (cb_getShouldDrawViewFinder == null)
				cb_getShouldDrawViewFinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetShouldDrawViewFinder);
			return cb_getShouldDrawViewFinder;
		}

		private static bool n_GetShouldDrawViewFinder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The boolean returns straight to Java, with no reference conversion needed.
			return __this.ShouldDrawViewFinder;
		}

		private static Delegate GetSetShouldDrawViewFinder_ZHandler ()
		{
			// _JniMarshal_PPZ_V is the delegate shape for one boolean argument and no return
			// value.
			if (cb_setShouldDrawViewFinder_Z == null)
				cb_setShouldDrawViewFinder_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetShouldDrawViewFinder_Z);
			return cb_setShouldDrawViewFinder_Z;
		}

		private static void n_SetShouldDrawViewFinder_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Routes the Java setter into the managed subclass's implementation of
			// ShouldDrawViewFinder.
			__this.ShouldDrawViewFinder = p0;
		}

		private static Delegate GetGetShouldShowScanAreaGuidesHandler ()
		{
			if (cb_getShouldShowScanAreaGuides == null)
				cb_getShouldShowScanAreaGuides = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetShouldShowScanAreaGuides);
			return cb_getShouldShowScanAreaGuides;
		}

		private static bool n_GetShouldShowScanAreaGuides (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns whatever the managed subclass's getter gives, with no conversion.
			return __this.ShouldShowScanAreaGuides;
		}

		private static Delegate GetSetShouldShowScanAreaGuides_ZHandler ()
		{
			if (cb_setShouldShowScanAreaGuides_Z == null)
				cb_setShouldShowScanAreaGuides_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetShouldShowScanAreaGuides_Z);
			return cb_setShouldShowScanAreaGuides_Z;
		}

		private static void n_SetShouldShowScanAreaGuides_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same forwarding pattern as n_SetShouldDrawViewFinder_Z, but for the scan-area-guides
			// flag.
			__this.ShouldShowScanAreaGuides = p0;
		}

		private static Delegate GetGetStyleHandler ()
		{
			if (cb_getStyle == null)
				cb_getStyle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetStyle);
			return cb_getStyle;
		}

		private static IntPtr n_GetStyle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed style object to a local JNI reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Style);
		}

		private static Delegate GetAsDataCaptureOverlayHandler ()
		{
			if (cb_asDataCaptureOverlay == null)
				cb_asDataCaptureOverlay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsDataCaptureOverlay);
			return cb_asDataCaptureOverlay;
		}

		private static IntPtr n_AsDataCaptureOverlay (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the subclass's AsDataCaptureOverlay and turns its nullable result into a local
			// reference for Java.
			return JNIEnv.ToLocalJniHandle (__this.AsDataCaptureOverlay ());
		}

		/// <summary>
		/// Calls the Java static factory with a mode and a style and wraps the overlay it returns.
		/// Nothing is created on the managed side beyond that wrapper.
		/// </summary>
		[Register ("create", "(Lcom/evsanix/datacapture/barcode/spark/internal/module/capture/NativeSparkScan;Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlayStyle;)Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlay;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay Create (global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.Capture.NativeSparkScan? mode, global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlayStyle? style)
		{
			// The id is the Java method name, a dot, then its JNI signature. _members uses it to
			// find and cache the static method.
			const string __id = "create.(Lcom/evsanix/datacapture/barcode/spark/internal/module/capture/NativeSparkScan;Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlayStyle;)Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlay;";
			try {
				// Two argument slots on the stack, in the order of the Java signature: mode first,
				// then style.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null mode is sent as IntPtr.Zero, which Java receives as null. Otherwise the
				// existing handle is passed without adding a reference.
				__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				__args [1] = new JniArgumentValue ((style == null) ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
				// Invokes the static Java method and returns a local reference to its result.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands that local reference to the returned wrapper. The !
				// asserts that the result is not null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps mode and style reachable until the Java call returns. Otherwise the
				// garbage collector could finalize them while Java is still using their raw
				// handles.
				GC.KeepAlive (mode);
				GC.KeepAlive (style);
			}
		}

		[Register ("createWithDefaultStyle", "(Lcom/evsanix/datacapture/barcode/spark/internal/module/capture/NativeSparkScan;)Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlay;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay CreateWithDefaultStyle (global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.Capture.NativeSparkScan? mode)
		{
			// Same lookup-key format as in Create, but for the one-argument factory that uses the
			// Java side's default style.
			const string __id = "createWithDefaultStyle.(Lcom/evsanix/datacapture/barcode/spark/internal/module/capture/NativeSparkScan;)Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlay;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null mode becomes a Java null, exactly as in Create.
				__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps mode alive for the whole Java call, because only its raw handle was
				// passed.
				GC.KeepAlive (mode);
			}
		}

		[Register ("defaultBrushForLocalizedOnlyBarcodes", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? DefaultBrushForLocalizedOnlyBarcodes ()
		{
			// The method takes no arguments, so null is passed for the argument array instead of a
			// stack buffer.
			const string __id = "defaultBrushForLocalizedOnlyBarcodes.()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// The returned brush may be null. The wrapper takes ownership of the local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("defaultBrushForRecognizedBarcodes", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? DefaultBrushForRecognizedBarcodes ()
		{
			const string __id = "defaultBrushForRecognizedBarcodes.()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Same no-argument pattern as DefaultBrushForLocalizedOnlyBarcodes. The wrapper owns
			// the returned local reference, and the result may be null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		private static Delegate GetEnableSingleScanMode_ZHandler ()
		{
			if (cb_enableSingleScanMode_Z == null)
				cb_enableSingleScanMode_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_EnableSingleScanMode_Z);
			return cb_enableSingleScanMode_Z;
		}

		/// <summary>
		/// Invoked by Java through the cached delegate. The boolean arrives already converted.
		/// </summary>
		private static void n_EnableSingleScanMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the managed subclass's EnableSingleScanMode with the same flag.
			__this.EnableSingleScanMode (p0);
		}

		[Register ("getDefaultBrushForStyle", "(Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? GetDefaultBrushForStyle (global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlayStyle? style)
		{
			// Looks up the default brush for a given style on the Java side. A null style is
			// passed to Java as null.
			const string __id = "getDefaultBrushForStyle.(Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((style == null) ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The result is nullable and is not checked, unlike the overlay factories, which
				// assert non-null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps style reachable until the Java call completes.
				GC.KeepAlive (style);
			}
		}

		[Register ("getDefaultErrorBrushForStyle", "(Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? GetDefaultErrorBrushForStyle (global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlayStyle? style)
		{
			// Same call pattern as GetDefaultBrushForStyle, but against the Java error-brush
			// lookup.
			const string __id = "getDefaultErrorBrushForStyle.(Lcom/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((style == null) ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps style reachable while Java reads its handle.
				GC.KeepAlive (style);
			}
		}

		private static Delegate GetHideMiniPreviewHandler ()
		{
			// _JniMarshal_PP_V is the delegate shape for a call with no arguments and no result.
			if (cb_hideMiniPreview == null)
				cb_hideMiniPreview = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_HideMiniPreview);
			return cb_hideMiniPreview;
		}

		private static void n_HideMiniPreview (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards Java's hideMiniPreview call to the managed subclass.
			__this.HideMiniPreview ();
		}

		private static Delegate GetOnErrorFeedbackEmittedHandler ()
		{
			if (cb_onErrorFeedbackEmitted == null)
				cb_onErrorFeedbackEmitted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnErrorFeedbackEmitted);
			return cb_onErrorFeedbackEmitted;
		}

		private static void n_OnErrorFeedbackEmitted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards Java's onErrorFeedbackEmitted notification to the managed subclass.
			__this.OnErrorFeedbackEmitted ();
		}

		private static Delegate GetSetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
		{
			if (cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
				cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_);
			return cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
		}

		private static void n_SetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the brush reference without taking ownership. A Java null yields a null p0.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the subclass's SetBrushForErrorBarcodes with the wrapped, possibly null,
			// brush.
			__this.SetBrushForErrorBarcodes (p0);
		}

		private static Delegate GetSetBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
		{
			if (cb_setBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
				cb_setBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_);
			return cb_setBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
		}

		private static void n_SetBrushForLocalizedOnlyBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Spark.Internal.Module.UI.NativeSparkScanOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Same wrapping as for error brushes: the reference stays owned by the Java caller.
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the subclass's SetBrushForLocalizedOnlyBarcodes with the wrapped, possibly
			// null, brush.
			__this.SetBrushForLocalizedOnlyBarcodes (p0);
		}

		/// <summary>
		/// Pairs the JNI class name with the managed type. class_ref, the peer properties, the
		/// constructor and every static call resolve their Java class and methods through this one
		/// instance.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/barcode/spark/internal/module/ui/NativeSparkScanOverlay", typeof (NativeSparkScanOverlay));
	}
}
