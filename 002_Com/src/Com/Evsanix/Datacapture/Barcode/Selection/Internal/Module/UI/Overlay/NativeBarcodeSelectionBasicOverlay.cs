/*
 * Exposes a Java barcode-selection overlay class to managed code and lets managed subclasses
 * implement its Java methods. Calls going out to Java use the shared static _members lookup: each
 * static method builds a "name.signature" id, packs its arguments as raw JNI handles, invokes the
 * Java static method and wraps the returned reference. Calls coming in from Java go the other way.
 * Each Register attribute names a Get…Handler method, that method lazily builds and caches one
 * delegate per Java method, and the delegate's n_ method turns the raw handles back into managed
 * objects before calling the abstract member. Java and managed code depend on each other only
 * through the method names, JNI signatures and handler names in the Register attributes, which
 * must match the Java class.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

	namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay {
		/// <summary>
		/// Ties this managed type to the named Java class. DoNotGenerateAcw=true tells the Android
		/// build not to emit a Java wrapper class for this type, so the Java class must already
		/// exist under exactly this path. The type is abstract, so instances exist only as managed
		/// subclasses or as wrappers the runtime creates around Java objects.
		/// </summary>
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBasicOverlay", DoNotGenerateAcw=true)]
		internal abstract class NativeBarcodeSelectionBasicOverlay : global::Java.Lang.Object {
			/// <summary>
			/// The single per-class JNI lookup shared by every static call and handle query below.
			/// Its class path string must equal the one in the Register attribute above. If the two
			/// differ, method lookups resolve against a different Java class or fail when first
			/// used.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBasicOverlay", typeof (NativeBarcodeSelectionBasicOverlay));

			/// <summary>
			/// Raw JNI handle of the Java class object, read from _members. It is the same value
			/// ThresholdClass returns, exposed for internal callers that need the class handle
			/// directly.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hands the shared _members to the Java.Lang.Object base so that instance-level JNI
			/// work done there resolves against this Java class. The two attributes only hide the
			/// member from debugger views and editor completion.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports this class's JNI class handle to the Java.Lang.Object base. It comes from
			/// the same _members lookup as class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the managed type recorded in _members to the base class, pairing it with the
			/// class handle from ThresholdClass.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when wrapping an existing Java instance. transfer says whether the wrapper
			/// takes over javaReference (for example TransferLocalRef) or leaves it with the caller
			/// (DoNotTransfer). Because the class is abstract, only subclass constructors and the
			/// runtime reach it.
			/// </summary>
			protected NativeBarcodeSelectionBasicOverlay (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached delegate for the getAimedBrush callback. It stays null until
			/// GetGetAimedBrushHandler first runs. Holding it in a static field keeps it reachable,
			/// so the garbage collector cannot reclaim a delegate that Java still calls.
			/// </summary>
			static Delegate cb_getAimedBrush;
#pragma warning disable 0169
			/// <summary>
			/// Named by the AimedBrush getter's Register attribute, and the runtime calls it when
			/// it binds the Java getAimedBrush method to managed code. The null check builds the
			/// delegate on the first request and returns the same instance on every later one. If
			/// this method is renamed, the attribute string no longer finds it.
			/// </summary>
			static Delegate GetGetAimedBrushHandler ()
			{
				if (cb_getAimedBrush == null)
					cb_getAimedBrush = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAimedBrush));
				return cb_getAimedBrush;
			}

			/// <summary>
			/// Runs when Java calls getAimedBrush on an object backed by a managed subclass.
			/// native__this uses DoNotTransfer because the reference belongs to the JNI call frame,
			/// not to the wrapper. ToLocalJniHandle hands Java a fresh local reference to the
			/// brush; a null brush becomes a zero handle, which Java sees as null.
			/// </summary>
			static IntPtr n_GetAimedBrush (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.AimedBrush);
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Supplies the setAimedBrush callback. The delegate type _JniMarshal_PPL_V has to
			/// match n_SetAimedBrush…'s shape: environment, this, one object reference, and no
			/// return value. The cache field it fills is declared beside the AimedBrush property
			/// near the end of the class.
			/// </summary>
			static Delegate GetSetAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
			{
				if (cb_setAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
					cb_setAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_));
				return cb_setAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			}

			/// <summary>
			/// Wraps native_p0 as a NativeBrush without taking ownership, since Java still owns the
			/// argument reference. A null Java argument yields a zero handle and so a null brush,
			/// which reaches the setter even though AimedBrush is declared non-nullable.
			/// </summary>
			static void n_SetAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.AimedBrush = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the getSelectedBrush delegate. It is filled on first use and kept for the
			/// life of the process.
			/// </summary>
			static Delegate cb_getSelectedBrush;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the SelectedBrush getter's Register attribute. It follows the same
			/// build-once pattern as the aimed-brush handler, but wires n_GetSelectedBrush.
			/// </summary>
			static Delegate GetGetSelectedBrushHandler ()
			{
				if (cb_getSelectedBrush == null)
					cb_getSelectedBrush = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetSelectedBrush));
				return cb_getSelectedBrush;
			}

			/// <summary>
			/// Only marshals the call: it resolves the managed peer and returns whatever the
			/// subclass's SelectedBrush getter yields, as a new local reference for Java.
			/// </summary>
			static IntPtr n_GetSelectedBrush (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.SelectedBrush);
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Setter handler for SelectedBrush. Its cache field sits beside the SelectedBrush
			/// property at the end of the class, not here with the handler.
			/// </summary>
			static Delegate GetSetSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
			{
				if (cb_setSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
					cb_setSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_));
				return cb_setSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			}

			/// <summary>
			/// Converts the incoming Java brush reference to its managed wrapper (null stays null)
			/// and stores it through the abstract SelectedBrush setter.
			/// </summary>
			static void n_SetSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SelectedBrush = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the getSelectingBrush delegate. It is created lazily by the handler below.
			/// </summary>
			static Delegate cb_getSelectingBrush;
#pragma warning disable 0169
			/// <summary>
			/// Named by the SelectingBrush getter's Register attribute. It uses _JniMarshal_PP_L
			/// because the Java getter takes no arguments and returns an object reference.
			/// </summary>
			static Delegate GetGetSelectingBrushHandler ()
			{
				if (cb_getSelectingBrush == null)
					cb_getSelectingBrush = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetSelectingBrush));
				return cb_getSelectingBrush;
			}

			/// <summary>
			/// Looks up the managed object behind native__this and returns its SelectingBrush to
			/// Java as a local reference. A null brush is returned as a zero handle.
			/// </summary>
			static IntPtr n_GetSelectingBrush (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.SelectingBrush);
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Setter handler for SelectingBrush, bound through the setSelectingBrush Register
			/// attribute on the property below.
			/// </summary>
			static Delegate GetSetSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
			{
				if (cb_setSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
					cb_setSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_));
				return cb_setSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			}

			/// <summary>
			/// Wraps the Java brush argument without taking its reference and passes it to the
			/// SelectingBrush setter implemented by the subclass.
			/// </summary>
			static void n_SetSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SelectingBrush = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the boolean getter callback getShouldShowScanAreaGuides.
			/// </summary>
			static Delegate cb_getShouldShowScanAreaGuides;
#pragma warning disable 0169
			/// <summary>
			/// The delegate type ends in _Z because the Java method returns a boolean. The flag is
			/// returned by value, so no reference handling is needed.
			/// </summary>
			static Delegate GetGetShouldShowScanAreaGuidesHandler ()
			{
				if (cb_getShouldShowScanAreaGuides == null)
					cb_getShouldShowScanAreaGuides = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_GetShouldShowScanAreaGuides));
				return cb_getShouldShowScanAreaGuides;
			}

			/// <summary>
			/// Returns the subclass's ShouldShowScanAreaGuides value directly. The Java boolean
			/// result is marshalled from the managed bool, and no local reference is created.
			/// </summary>
			static bool n_GetShouldShowScanAreaGuides (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return __this.ShouldShowScanAreaGuides;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Handler for setShouldShowScanAreaGuides. _JniMarshal_PPZ_V describes a callback that
			/// takes one boolean and returns nothing.
			/// </summary>
			static Delegate GetSetShouldShowScanAreaGuides_ZHandler ()
			{
				if (cb_setShouldShowScanAreaGuides_Z == null)
					cb_setShouldShowScanAreaGuides_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetShouldShowScanAreaGuides_Z));
				return cb_setShouldShowScanAreaGuides_Z;
			}

			/// <summary>
			/// p0 already arrives as a managed bool, so only the peer lookup is needed before the
			/// flag is assigned.
			/// </summary>
			static void n_SetShouldShowScanAreaGuides_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.ShouldShowScanAreaGuides = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the getShowHints delegate. It stays null until the runtime first asks for
			/// the handler.
			/// </summary>
			static Delegate cb_getShowHints;
#pragma warning disable 0169
			/// <summary>
			/// Named by the ShowHints getter's Register attribute. Like the scan-area flag, it uses
			/// the boolean-returning delegate shape.
			/// </summary>
			static Delegate GetGetShowHintsHandler ()
			{
				if (cb_getShowHints == null)
					cb_getShowHints = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_GetShowHints));
				return cb_getShowHints;
			}

			/// <summary>
			/// Reads ShowHints from the managed subclass and returns it to Java unchanged.
			/// </summary>
			static bool n_GetShowHints (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return __this.ShowHints;
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Handler for setShowHints. Its cache field cb_setShowHints_Z is declared next to the
			/// ShowHints property at the end of the class.
			/// </summary>
			static Delegate GetSetShowHints_ZHandler ()
			{
				if (cb_setShowHints_Z == null)
					cb_setShowHints_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetShowHints_Z));
				return cb_setShowHints_Z;
			}

			/// <summary>
			/// Resolves the peer and forwards the boolean from Java to the ShowHints setter.
			/// </summary>
			static void n_SetShowHints_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.ShowHints = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the getStyle delegate. Style has no setter, so there is no matching setter
			/// cache.
			/// </summary>
			static Delegate cb_getStyle;
#pragma warning disable 0169
			/// <summary>
			/// Named by the Style getter's Register attribute. It is the only inbound path for the
			/// style, because Java has no registered setStyle callback here.
			/// </summary>
			static Delegate GetGetStyleHandler ()
			{
				if (cb_getStyle == null)
					cb_getStyle = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetStyle));
				return cb_getStyle;
			}

			/// <summary>
			/// Returns the subclass's Style as a local JNI reference. ToLocalJniHandle needs a
			/// Java-backed object, which matches how Create casts the style to Java.Lang.Object.
			/// </summary>
			static IntPtr n_GetStyle (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Style);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the getTrackedBrush delegate.
			/// </summary>
			static Delegate cb_getTrackedBrush;
#pragma warning disable 0169
			/// <summary>
			/// Handler for the TrackedBrush getter. It builds and caches the delegate around
			/// n_GetTrackedBrush on the first request.
			/// </summary>
			static Delegate GetGetTrackedBrushHandler ()
			{
				if (cb_getTrackedBrush == null)
					cb_getTrackedBrush = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTrackedBrush));
				return cb_getTrackedBrush;
			}

			/// <summary>
			/// Returns the TrackedBrush of the managed peer to Java as a fresh local reference, or
			/// a zero handle when it is null.
			/// </summary>
			static IntPtr n_GetTrackedBrush (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.TrackedBrush);
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Setter handler for TrackedBrush. The delegate it returns is stored in the cache
			/// field declared just above the TrackedBrush property.
			/// </summary>
			static Delegate GetSetTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
			{
				if (cb_setTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
					cb_setTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_));
				return cb_setTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			}

			/// <summary>
			/// Wraps the Java brush argument with DoNotTransfer, because the caller keeps
			/// ownership, and assigns it through the TrackedBrush setter.
			/// </summary>
			static void n_SetTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.TrackedBrush = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java asDataCaptureOverlay with no arguments, returning a
			/// NativeDataCaptureOverlay. Subclasses must implement it, and Java reaches that
			/// implementation through GetAsDataCaptureOverlayHandler. The result may be null.
			/// </summary>
			[global::Android.Runtime.Register ("asDataCaptureOverlay", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeDataCaptureOverlay;", "GetAsDataCaptureOverlayHandler")]
			public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.NativeDataCaptureOverlay? AsDataCaptureOverlay ();

			/// <summary>
			/// Cache for the asDataCaptureOverlay callback delegate.
			/// </summary>
			static Delegate cb_asDataCaptureOverlay;
#pragma warning disable 0169
			/// <summary>
			/// Named by the Register attribute on AsDataCaptureOverlay. It builds the delegate once
			/// and reuses it.
			/// </summary>
			static Delegate GetAsDataCaptureOverlayHandler ()
			{
				if (cb_asDataCaptureOverlay == null)
					cb_asDataCaptureOverlay = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_AsDataCaptureOverlay));
				return cb_asDataCaptureOverlay;
			}

			/// <summary>
			/// Calls the subclass's AsDataCaptureOverlay and returns the result to Java as a local
			/// reference. A null result becomes a zero handle.
			/// </summary>
			static IntPtr n_AsDataCaptureOverlay (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.AsDataCaptureOverlay ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java clearSelectedBarcodeBrushes with signature ()V, meaning no arguments
			/// and no result. The clearing itself is done by the subclass override.
			/// </summary>
			[global::Android.Runtime.Register ("clearSelectedBarcodeBrushes", "()V", "GetClearSelectedBarcodeBrushesHandler")]
			public abstract void ClearSelectedBarcodeBrushes ();

			/// <summary>
			/// Cache for the clearSelectedBarcodeBrushes delegate.
			/// </summary>
			static Delegate cb_clearSelectedBarcodeBrushes;
#pragma warning disable 0169
			/// <summary>
			/// _JniMarshal_PP_V matches a callback that receives only the environment and this
			/// pointers and returns nothing.
			/// </summary>
			static Delegate GetClearSelectedBarcodeBrushesHandler ()
			{
				if (cb_clearSelectedBarcodeBrushes == null)
					cb_clearSelectedBarcodeBrushes = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_ClearSelectedBarcodeBrushes));
				return cb_clearSelectedBarcodeBrushes;
			}

			/// <summary>
			/// Resolves the managed peer and calls its ClearSelectedBarcodeBrushes. No arguments or
			/// results are marshalled.
			/// </summary>
			static void n_ClearSelectedBarcodeBrushes (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.ClearSelectedBarcodeBrushes ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Binds to the static Java factory create. The handler name is empty because a static
			/// method cannot be overridden, so no Java-to-managed callback is registered. The JNI
			/// signature lists the three parameters in the order mode, viewfinder, style.
			/// </summary>
			[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelection;Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBasicOverlay;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay? Create (global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelection? mode, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder? viewfinder, global::Evsanix.DataCapture.Barcode.Selection.UI.Overlay.Platform.Android.BarcodeSelectionBasicOverlayStyle style)
			{
				// The finally block runs the GC.KeepAlive calls whether the Java call returns or
				// throws.
				try {
					// The id is the Java method name, a dot, and the JNI signature. _members uses
					// it to look up the static method, so it must match the Java declaration
					// character for character.
					const string __id = "create.(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelection;Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBasicOverlay;";
					// One argument slot per Java parameter, allocated on the stack, which is why
					// the method is unsafe. Slot order must follow the JNI signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					// A null mode is passed as IntPtr.Zero, which Java receives as null. Otherwise
					// the wrapper's raw handle is passed without creating a new reference.
					__args [0] = new JniArgumentValue (mode == null ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					__args [1] = new JniArgumentValue (viewfinder == null ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
					// style is declared non-nullable, but it is still null-checked the same way as
					// the other two arguments.
					__args [2] = new JniArgumentValue (style == null ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
					// Invokes the static Java method on this class through _members and gets back
					// a JNI object reference for the result.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// TransferLocalRef lets the returned wrapper take ownership of the local
					// reference, so it is not freed separately here. A null Java result gives a
					// null return.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only raw handles went into the argument slots, so the managed wrappers
					// themselves are otherwise unreachable during the call. These calls keep them
					// alive until the Java call has returned, so finalization cannot release their
					// Java references mid-call.
					GC.KeepAlive (mode);
					GC.KeepAlive (viewfinder);
					GC.KeepAlive (style);
				}
			}

			/// <summary>
			/// Static factory that calls Java createWithDefaultStyle with only mode and viewfinder.
			/// Any style is chosen on the Java side.
			/// </summary>
			[global::Android.Runtime.Register ("createWithDefaultStyle", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelection;Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;)Lcom/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBasicOverlay;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay? CreateWithDefaultStyle (global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelection? mode, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Viewfinder.NativeViewfinder? viewfinder)
			{
				// The try/finally pairs with the two GC.KeepAlive calls below, covering both the
				// normal and the throwing path.
				try {
					// Call id for createWithDefaultStyle. Its signature has two parameters,
					// matching the two argument slots.
					const string __id = "createWithDefaultStyle.(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelection;Lcom/evsanix/datacapture/core/internal/sdk/ui/viewfinder/NativeViewfinder;)Lcom/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBasicOverlay;";
				// Two slots on the stack: index 0 is mode and index 1 is viewfinder, in JNI
				// signature order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Null wrappers become zero handles, so Java receives null for a missing mode
					// or viewfinder.
					__args [0] = new JniArgumentValue (mode == null ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					__args [1] = new JniArgumentValue (viewfinder == null ? IntPtr.Zero : ((global::Java.Lang.Object) viewfinder).Handle);
					// Same static invocation path as Create, through the shared _members lookup.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Takes ownership of the returned local reference while wrapping the new
					// overlay. It returns null if Java returned null.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the two argument wrappers reachable until the Java call finishes.
					GC.KeepAlive (mode);
					GC.KeepAlive (viewfinder);
				}
			}

			/// <summary>
			/// Static accessor for Java defaultAimedBrush. It takes no arguments and has no
			/// callback handler.
			/// </summary>
			[global::Android.Runtime.Register ("defaultAimedBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? DefaultAimedBrush ()
			{
				// Call id combining defaultAimedBrush with its no-argument signature returning
				// NativeBrush.
				const string __id = "defaultAimedBrush.()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
				// A null argument pointer is passed because the Java method takes no parameters,
				// so no stack slots or KeepAlive calls are needed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Wraps the returned brush and takes over its local reference. A null result stays
				// null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Static accessor for Java defaultSelectedBrush, built the same way as
			/// DefaultAimedBrush.
			/// </summary>
			[global::Android.Runtime.Register ("defaultSelectedBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? DefaultSelectedBrush ()
			{
				// Id for defaultSelectedBrush. A mismatch with the Java name or signature fails
				// only when this method runs.
				const string __id = "defaultSelectedBrush.()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
				// No parameters, so the argument pointer is null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The returned local reference is owned by the new NativeBrush wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Static accessor for Java defaultSelectingBrush.
			/// </summary>
			[global::Android.Runtime.Register ("defaultSelectingBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? DefaultSelectingBrush ()
			{
				// Id for defaultSelectingBrush, a no-argument method returning a NativeBrush.
				const string __id = "defaultSelectingBrush.()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
				// Calls the static Java method with no arguments.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Wraps the result with TransferLocalRef. Java null maps to a null return.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Static accessor for Java defaultTrackedBrush, the last of the four style-independent
			/// default brushes.
			/// </summary>
			[global::Android.Runtime.Register ("defaultTrackedBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? DefaultTrackedBrush ()
			{
				// Id for defaultTrackedBrush.
				const string __id = "defaultTrackedBrush.()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
				// No arguments are needed for this static call.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Transfers the returned local reference to the managed brush wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Calls Java getDefaultAimedBrushForStyle, which takes one style argument and returns
			/// a NativeBrush. It is the style-specific counterpart of DefaultAimedBrush.
			/// </summary>
			[global::Android.Runtime.Register ("getDefaultAimedBrushForStyle", "(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? GetDefaultAimedBrushForStyle (global::Evsanix.DataCapture.Barcode.Selection.UI.Overlay.Platform.Android.BarcodeSelectionBasicOverlayStyle style)
			{
				// Guards the KeepAlive on style so it runs even if the Java call throws.
				try {
					// Id whose JNI signature takes one BarcodeSelectionBasicOverlayStyle and
					// returns a NativeBrush.
					const string __id = "getDefaultAimedBrushForStyle.(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
					// A single stack slot holds the style handle.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null style is sent as a zero handle, which Java sees as null.
					__args [0] = new JniArgumentValue (style == null ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
					// Invokes the static Java method with the one-slot argument array.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// The resulting brush wrapper owns the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the style wrapper alive until the Java call returns, because only its
					// raw handle was passed.
					GC.KeepAlive (style);
				}
			}

			/// <summary>
			/// Calls Java getDefaultSelectedBrushForStyle, the style-specific default for the
			/// selected brush.
			/// </summary>
			[global::Android.Runtime.Register ("getDefaultSelectedBrushForStyle", "(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? GetDefaultSelectedBrushForStyle (global::Evsanix.DataCapture.Barcode.Selection.UI.Overlay.Platform.Android.BarcodeSelectionBasicOverlayStyle style)
			{
				// try/finally so the style stays reachable through the whole call.
				try {
					// Id for getDefaultSelectedBrushForStyle, with one style parameter.
					const string __id = "getDefaultSelectedBrushForStyle.(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
					// One argument slot, allocated on the stack.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passes the style's handle, or zero when it is null.
					__args [0] = new JniArgumentValue (style == null ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
					// Static call through the shared _members lookup.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Wraps the returned NativeBrush, taking over its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps style alive until the call completes.
					GC.KeepAlive (style);
				}
			}

			/// <summary>
			/// Calls Java getDefaultSelectingBrushForStyle, the style-specific default for the
			/// selecting brush.
			/// </summary>
			[global::Android.Runtime.Register ("getDefaultSelectingBrushForStyle", "(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? GetDefaultSelectingBrushForStyle (global::Evsanix.DataCapture.Barcode.Selection.UI.Overlay.Platform.Android.BarcodeSelectionBasicOverlayStyle style)
			{
				// The finally block covers both the return and the exception path.
				try {
					// Id for getDefaultSelectingBrushForStyle, taking one style and returning a
					// brush.
					const string __id = "getDefaultSelectingBrushForStyle.(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
					// One slot for the single style argument.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null style is mapped to IntPtr.Zero.
					__args [0] = new JniArgumentValue (style == null ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
					// Invokes the static Java method.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Wrapping with TransferLocalRef makes the wrapper responsible for the
					// returned reference.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the style wrapper reachable for the duration of the Java call.
					GC.KeepAlive (style);
				}
			}

			/// <summary>
			/// Calls Java getDefaultTrackedBrushForStyle, the style-specific default for the
			/// tracked brush.
			/// </summary>
			[global::Android.Runtime.Register ("getDefaultTrackedBrushForStyle", "(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "")]
			public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush? GetDefaultTrackedBrushForStyle (global::Evsanix.DataCapture.Barcode.Selection.UI.Overlay.Platform.Android.BarcodeSelectionBasicOverlayStyle style)
			{
				// Ensures the KeepAlive in the finally block always runs.
				try {
					// Id for getDefaultTrackedBrushForStyle.
					const string __id = "getDefaultTrackedBrushForStyle.(Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;)Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;";
					// A single stack slot for the style handle.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Zero handle for a null style, otherwise the wrapper's existing handle.
					__args [0] = new JniArgumentValue (style == null ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
					// Static invocation on this Java class.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Takes ownership of the returned local reference while wrapping the brush.
					return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Prevents the style wrapper from being collected before the Java method
					// returns.
					GC.KeepAlive (style);
				}
			}

			/// <summary>
			/// Maps to Java onErrorFeedbackEmitted with no arguments and no result. What happens on
			/// that event is decided entirely by the subclass override.
			/// </summary>
			[global::Android.Runtime.Register ("onErrorFeedbackEmitted", "()V", "GetOnErrorFeedbackEmittedHandler")]
			public abstract void OnErrorFeedbackEmitted ();

			/// <summary>
			/// Cache for the onErrorFeedbackEmitted callback delegate.
			/// </summary>
			static Delegate cb_onErrorFeedbackEmitted;
#pragma warning disable 0169
			/// <summary>
			/// Named in the Register attribute above. It uses the no-argument void delegate shape,
			/// the same one ClearSelectedBarcodeBrushes uses.
			/// </summary>
			static Delegate GetOnErrorFeedbackEmittedHandler ()
			{
				if (cb_onErrorFeedbackEmitted == null)
					cb_onErrorFeedbackEmitted = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnErrorFeedbackEmitted));
				return cb_onErrorFeedbackEmitted;
			}

			/// <summary>
			/// Resolves the peer and calls its OnErrorFeedbackEmitted. Nothing is returned to Java.
			/// </summary>
			static void n_OnErrorFeedbackEmitted (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.OnErrorFeedbackEmitted ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setAimedBarcodeBrushProvider, which takes a
			/// NativeBarcodeSelectionBrushProvider. The long handler name spells out that parameter
			/// type so it cannot clash with other setters.
			/// </summary>
			[global::Android.Runtime.Register ("setAimedBarcodeBrushProvider", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBrushProvider;)V", "GetSetAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_Handler")]
			public abstract void SetAimedBarcodeBrushProvider (global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBrushProvider p0);

			/// <summary>
			/// Cache for the aimed-provider setter delegate.
			/// </summary>
			static Delegate cb_setAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate around the matching n_ method on the first call and returns the
			/// cached one afterwards.
			/// </summary>
			static Delegate GetSetAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_Handler ()
			{
				if (cb_setAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_ == null)
					cb_setAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_));
				return cb_setAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_;
			}

			/// <summary>
			/// Wraps the Java provider argument without taking ownership and passes it to
			/// SetAimedBarcodeBrushProvider. A null Java argument arrives as null.
			/// </summary>
			static void n_SetAimedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBrushProvider p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBrushProvider> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetAimedBarcodeBrushProvider (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setBrushForErrorBarcodes with one NativeBrush parameter and no result.
			/// </summary>
			[global::Android.Runtime.Register ("setBrushForErrorBarcodes", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")]
			public abstract void SetBrushForErrorBarcodes (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush p0);

			/// <summary>
			/// Cache for the setBrushForErrorBarcodes delegate.
			/// </summary>
			static Delegate cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
#pragma warning disable 0169
			/// <summary>
			/// Handler whose name must match the third string in the Register attribute above, or
			/// Java calls cannot be routed to the override.
			/// </summary>
			static Delegate GetSetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler ()
			{
				if (cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ == null)
					cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_));
				return cb_setBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			}

			/// <summary>
			/// Wraps the brush handle with DoNotTransfer and forwards it to
			/// SetBrushForErrorBarcodes.
			/// </summary>
			static void n_SetBrushForErrorBarcodes_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetBrushForErrorBarcodes (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setEnableAccuracyContinuousMode with signature (Z)V, one boolean and no
			/// result.
			/// </summary>
			[global::Android.Runtime.Register ("setEnableAccuracyContinuousMode", "(Z)V", "GetSetEnableAccuracyContinuousMode_ZHandler")]
			public abstract void SetEnableAccuracyContinuousMode (bool p0);

			/// <summary>
			/// Cache for the boolean setter delegate.
			/// </summary>
			static Delegate cb_setEnableAccuracyContinuousMode_Z;
#pragma warning disable 0169
			/// <summary>
			/// Uses _JniMarshal_PPZ_V, the same shape as the ShowHints and scan-area setters.
			/// </summary>
			static Delegate GetSetEnableAccuracyContinuousMode_ZHandler ()
			{
				if (cb_setEnableAccuracyContinuousMode_Z == null)
					cb_setEnableAccuracyContinuousMode_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetEnableAccuracyContinuousMode_Z));
				return cb_setEnableAccuracyContinuousMode_Z;
			}

			/// <summary>
			/// The boolean arrives already converted, so the method resolves the peer and calls the
			/// override.
			/// </summary>
			static void n_SetEnableAccuracyContinuousMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetEnableAccuracyContinuousMode (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setProfilingOverlay, which takes a NativeProfilingOverlay.
			/// </summary>
			[global::Android.Runtime.Register ("setProfilingOverlay", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/overlay/NativeProfilingOverlay;)V", "GetSetProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_Handler")]
			public abstract void SetProfilingOverlay (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.NativeProfilingOverlay p0);

			/// <summary>
			/// Cache for the setProfilingOverlay delegate.
			/// </summary>
			static Delegate cb_setProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_;
#pragma warning disable 0169
			/// <summary>
			/// Builds and caches the delegate that routes setProfilingOverlay calls to managed
			/// code.
			/// </summary>
			static Delegate GetSetProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_Handler ()
			{
				if (cb_setProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_ == null)
					cb_setProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_));
				return cb_setProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_;
			}

			/// <summary>
			/// Wraps the profiling overlay reference without owning it and forwards it to
			/// SetProfilingOverlay.
			/// </summary>
			static void n_SetProfilingOverlay_Lcom_evsanix_datacapture_core_internal_sdk_ui_overlay_NativeProfilingOverlay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.NativeProfilingOverlay p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Overlay.NativeProfilingOverlay> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetProfilingOverlay (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setTextForAimToSelectAutoHint with one java.lang.String parameter. The
			/// managed parameter is nullable because Java may pass null.
			/// </summary>
			[global::Android.Runtime.Register ("setTextForAimToSelectAutoHint", "(Ljava/lang/String;)V", "GetSetTextForAimToSelectAutoHint_Ljava_lang_String_Handler")]
			public abstract void SetTextForAimToSelectAutoHint (string? p0);

			/// <summary>
			/// Cache for the aim-to-select hint text setter.
			/// </summary>
			static Delegate cb_setTextForAimToSelectAutoHint_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Returns the cached delegate. The PPL_V shape fits because a Java string is passed as
			/// an object reference.
			/// </summary>
			static Delegate GetSetTextForAimToSelectAutoHint_Ljava_lang_String_Handler ()
			{
				if (cb_setTextForAimToSelectAutoHint_Ljava_lang_String_ == null)
					cb_setTextForAimToSelectAutoHint_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTextForAimToSelectAutoHint_Ljava_lang_String_));
				return cb_setTextForAimToSelectAutoHint_Ljava_lang_String_;
			}

			/// <summary>
			/// JNIEnv.GetString copies the Java string into a managed string without releasing the
			/// caller's reference. A zero handle gives null.
			/// </summary>
			static void n_SetTextForAimToSelectAutoHint_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetTextForAimToSelectAutoHint (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setTextForDoubleTapToUnfreezeHint, taking one nullable string.
			/// </summary>
			[global::Android.Runtime.Register ("setTextForDoubleTapToUnfreezeHint", "(Ljava/lang/String;)V", "GetSetTextForDoubleTapToUnfreezeHint_Ljava_lang_String_Handler")]
			public abstract void SetTextForDoubleTapToUnfreezeHint (string? p0);

			/// <summary>
			/// Cache for the double-tap-to-unfreeze hint setter.
			/// </summary>
			static Delegate cb_setTextForDoubleTapToUnfreezeHint_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on the first request, then reuses it.
			/// </summary>
			static Delegate GetSetTextForDoubleTapToUnfreezeHint_Ljava_lang_String_Handler ()
			{
				if (cb_setTextForDoubleTapToUnfreezeHint_Ljava_lang_String_ == null)
					cb_setTextForDoubleTapToUnfreezeHint_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTextForDoubleTapToUnfreezeHint_Ljava_lang_String_));
				return cb_setTextForDoubleTapToUnfreezeHint_Ljava_lang_String_;
			}

			/// <summary>
			/// Converts the Java string argument, or null, and passes it to
			/// SetTextForDoubleTapToUnfreezeHint.
			/// </summary>
			static void n_SetTextForDoubleTapToUnfreezeHint_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetTextForDoubleTapToUnfreezeHint (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setTextForSelectOrDoubleTapToFreezeHint, taking one nullable string.
			/// </summary>
			[global::Android.Runtime.Register ("setTextForSelectOrDoubleTapToFreezeHint", "(Ljava/lang/String;)V", "GetSetTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_Handler")]
			public abstract void SetTextForSelectOrDoubleTapToFreezeHint (string? p0);

			/// <summary>
			/// Cache for the select-or-double-tap-to-freeze hint setter.
			/// </summary>
			static Delegate cb_setTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the Register attribute above. Renaming it breaks the
			/// Java-to-managed routing.
			/// </summary>
			static Delegate GetSetTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_Handler ()
			{
				if (cb_setTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_ == null)
					cb_setTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_));
				return cb_setTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_;
			}

			/// <summary>
			/// Copies the Java string into managed memory and forwards it to the override.
			/// </summary>
			static void n_SetTextForSelectOrDoubleTapToFreezeHint_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetTextForSelectOrDoubleTapToFreezeHint (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setTextForTapAnywhereToSelectHint with a single string argument.
			/// </summary>
			[global::Android.Runtime.Register ("setTextForTapAnywhereToSelectHint", "(Ljava/lang/String;)V", "GetSetTextForTapAnywhereToSelectHint_Ljava_lang_String_Handler")]
			public abstract void SetTextForTapAnywhereToSelectHint (string? p0);

			/// <summary>
			/// Cache for the tap-anywhere hint setter delegate.
			/// </summary>
			static Delegate cb_setTextForTapAnywhereToSelectHint_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate on the first call and returns the cached instance afterwards.
			/// </summary>
			static Delegate GetSetTextForTapAnywhereToSelectHint_Ljava_lang_String_Handler ()
			{
				if (cb_setTextForTapAnywhereToSelectHint_Ljava_lang_String_ == null)
					cb_setTextForTapAnywhereToSelectHint_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTextForTapAnywhereToSelectHint_Ljava_lang_String_));
				return cb_setTextForTapAnywhereToSelectHint_Ljava_lang_String_;
			}

			/// <summary>
			/// GetString with DoNotTransfer leaves the Java reference with the caller. The managed
			/// copy, or null, goes to the override.
			/// </summary>
			static void n_SetTextForTapAnywhereToSelectHint_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetTextForTapAnywhereToSelectHint (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setTextForTapToSelectHint, the last of the five hint-text setters.
			/// </summary>
			[global::Android.Runtime.Register ("setTextForTapToSelectHint", "(Ljava/lang/String;)V", "GetSetTextForTapToSelectHint_Ljava_lang_String_Handler")]
			public abstract void SetTextForTapToSelectHint (string? p0);

			/// <summary>
			/// Cache for the tap-to-select hint setter delegate.
			/// </summary>
			static Delegate cb_setTextForTapToSelectHint_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Same lazy build-and-cache pattern as the other string setters.
			/// </summary>
			static Delegate GetSetTextForTapToSelectHint_Ljava_lang_String_Handler ()
			{
				if (cb_setTextForTapToSelectHint_Ljava_lang_String_ == null)
					cb_setTextForTapToSelectHint_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTextForTapToSelectHint_Ljava_lang_String_));
				return cb_setTextForTapToSelectHint_Ljava_lang_String_;
			}

			/// <summary>
			/// Converts the incoming Java string and calls SetTextForTapToSelectHint.
			/// </summary>
			static void n_SetTextForTapToSelectHint_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetTextForTapToSelectHint (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps to Java setTrackedBarcodeBrushProvider, the tracked-state counterpart of
			/// SetAimedBarcodeBrushProvider.
			/// </summary>
			[global::Android.Runtime.Register ("setTrackedBarcodeBrushProvider", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/ui/overlay/NativeBarcodeSelectionBrushProvider;)V", "GetSetTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_Handler")]
			public abstract void SetTrackedBarcodeBrushProvider (global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBrushProvider p0);

			/// <summary>
			/// Cache for the tracked-provider setter delegate.
			/// </summary>
			static Delegate cb_setTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate around n_SetTrackedBarcodeBrushProvider… the first time and
			/// returns the cached one afterwards.
			/// </summary>
			static Delegate GetSetTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_Handler ()
			{
				if (cb_setTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_ == null)
					cb_setTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_));
				return cb_setTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_;
			}

			/// <summary>
			/// Wraps the provider argument without owning its reference and passes it to
			/// SetTrackedBarcodeBrushProvider.
			/// </summary>
			static void n_SetTrackedBarcodeBrushProvider_Lcom_evsanix_datacapture_barcode_selection_internal_module_ui_overlay_NativeBarcodeSelectionBrushProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBasicOverlay> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBrushProvider p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.UI.Overlay.NativeBarcodeSelectionBrushProvider> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetTrackedBarcodeBrushProvider (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Read-only style. Only getStyle is registered, with GetGetStyleHandler as its
			/// callback handler.
			/// </summary>
			public abstract global::Evsanix.DataCapture.Barcode.Selection.UI.Overlay.Platform.Android.BarcodeSelectionBasicOverlayStyle Style { [global::Android.Runtime.Register ("getStyle", "()Lcom/evsanix/datacapture/barcode/selection/ui/overlay/BarcodeSelectionBasicOverlayStyle;", "GetGetStyleHandler")] get; }

			/// <summary>
			/// Setter delegate cache for ShouldShowScanAreaGuides, declared beside its property.
			/// The getter's cache sits with the handler methods above.
			/// </summary>
			static Delegate cb_setShouldShowScanAreaGuides_Z;
			/// <summary>
			/// Java getter and setter both map onto this one property. Each accessor has its own
			/// Register attribute with its own JNI signature and handler name.
			/// </summary>
			public abstract bool ShouldShowScanAreaGuides { [global::Android.Runtime.Register ("getShouldShowScanAreaGuides", "()Z", "GetGetShouldShowScanAreaGuidesHandler")] get; [global::Android.Runtime.Register ("setShouldShowScanAreaGuides", "(Z)V", "GetSetShouldShowScanAreaGuides_ZHandler")] set; }

			/// <summary>
			/// Setter delegate cache for ShowHints, filled by GetSetShowHints_ZHandler.
			/// </summary>
			static Delegate cb_setShowHints_Z;
			/// <summary>
			/// Boolean property backing Java getShowHints and setShowHints. Both accessors must be
			/// implemented by subclasses.
			/// </summary>
			public abstract bool ShowHints { [global::Android.Runtime.Register ("getShowHints", "()Z", "GetGetShowHintsHandler")] get; [global::Android.Runtime.Register ("setShowHints", "(Z)V", "GetSetShowHints_ZHandler")] set; }

			/// <summary>
			/// Setter delegate cache for TrackedBrush, filled by its setter handler above.
			/// </summary>
			static Delegate cb_setTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			/// <summary>
			/// Brush for the tracked state, read and written from Java through getTrackedBrush and
			/// setTrackedBrush.
			/// </summary>
			public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush TrackedBrush { [global::Android.Runtime.Register ("getTrackedBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetTrackedBrushHandler")] get; [global::Android.Runtime.Register ("setTrackedBrush", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetTrackedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")] set; }

			/// <summary>
			/// Setter delegate cache for AimedBrush, filled by its setter handler above.
			/// </summary>
			static Delegate cb_setAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			/// <summary>
			/// Brush for the aimed state. DefaultAimedBrush and GetDefaultAimedBrushForStyle
			/// provide matching defaults from Java.
			/// </summary>
			public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush AimedBrush { [global::Android.Runtime.Register ("getAimedBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetAimedBrushHandler")] get; [global::Android.Runtime.Register ("setAimedBrush", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetAimedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")] set; }

			/// <summary>
			/// Setter delegate cache for SelectingBrush.
			/// </summary>
			static Delegate cb_setSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			/// <summary>
			/// Brush for the selecting state, exposed to Java through getSelectingBrush and
			/// setSelectingBrush.
			/// </summary>
			public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush SelectingBrush { [global::Android.Runtime.Register ("getSelectingBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetSelectingBrushHandler")] get; [global::Android.Runtime.Register ("setSelectingBrush", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetSelectingBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")] set; }

			/// <summary>
			/// Setter delegate cache for SelectedBrush, filled by its setter handler above.
			/// </summary>
			static Delegate cb_setSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_;
			/// <summary>
			/// Brush for the selected state, the last of the four brush properties. Its Java
			/// accessors are registered on the get and set blocks.
			/// </summary>
			public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.Style.NativeBrush SelectedBrush { [global::Android.Runtime.Register ("getSelectedBrush", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;", "GetGetSelectedBrushHandler")] get; [global::Android.Runtime.Register ("setSelectedBrush", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/style/NativeBrush;)V", "GetSetSelectedBrush_Lcom_evsanix_datacapture_core_internal_sdk_ui_style_NativeBrush_Handler")] set; }
		}
	}

#pragma warning restore 1591
