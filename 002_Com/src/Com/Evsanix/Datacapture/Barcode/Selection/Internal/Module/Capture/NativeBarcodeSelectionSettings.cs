/*
 * Wraps a Java abstract class for barcode selection settings so that managed code can call it and
 * managed subclasses can implement it. The static factories `Create` and `CreateWithPresets` call
 * Java static methods through the shared `_members` table and wrap each returned reference as a
 * managed peer. Each abstract property and method carries a `Register` attribute naming its Java
 * method, its JNI signature and a connector method in this class. A connector builds its callback
 * delegate on first request and caches it in a static field. The callback finds the managed peer
 * for the Java `this` and forwards the call to the subclass's override. All class lookups, method
 * lookups and the threshold properties read the single static `_members` instance, which is set
 * when the type is initialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture {
	/// <summary>
	/// Binds the type to an existing Java class by its JNI name, and `DoNotGenerateAcw=true` means
	/// no Java wrapper class is produced for it.
	/// </summary>
	[Register ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings", DoNotGenerateAcw=true)]
	internal abstract class NativeBarcodeSelectionSettings : Java.Lang.Object {


		/// <summary>
		/// Calls the Java static `create()` and returns its result as a managed peer of this
		/// abstract type.
		/// </summary>
		[Register ("create", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings;", "")]
		[return: global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicConstructors)]
		public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings Create ()
		{
			// This key joins the Java method name and its JNI signature. `_members` uses it to
			// find the static method, so it must match the Java declaration exactly or the lookup
			// fails when the method is called.
			const string __id = "create.()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings;";
			try {
				// Passes `null` for the argument pointer because the Java method takes no
				// parameters. The result is a local JNI reference to the new object.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// `TransferLocalRef` gives the local reference to the wrapper, which takes charge
				// of releasing it. The caller therefore must not free `__rm` separately.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Calls the Java static `createWithPresets(HashSet)` with a set of presets and returns the
		/// wrapped settings object.
		/// </summary>
		[Register ("createWithPresets", "(Ljava/util/HashSet;)Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings;", "")]
		[return: global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicConstructors)]
		public static unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings CreateWithPresets (global::Java.Util.HashSet presets)
		{
			const string __id = "createWithPresets.(Ljava/util/HashSet;)Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings;";
			try {
				// One JNI argument slot is allocated on the stack. It lives only for this call, so
				// nothing is put on the managed heap for the argument list.
				var __args = stackalloc JniArgumentValue [1];
				// A `null` `presets` is sent as a zero handle, so the Java method receives `null`
				// and not an error from the managed side. Otherwise the raw handle of the managed
				// wrapper is passed.
				__args [0] = new JniArgumentValue ((presets == null) ? IntPtr.Zero : ((global::Java.Lang.Object) presets).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the raw handle was passed to Java. Keeping `presets` reachable until the
				// call returns stops its peer from being collected, and its handle released, while
				// Java may still be reading it.
				GC.KeepAlive (presets);
		}
		}

		/// <summary>
		/// Gives the raw JNI class handle of the bound Java class, taken from `_members`. `new`
		/// hides the member of the same name inherited from the base type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists. `transfer` says whether the new
		/// wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected NativeBarcodeSelectionSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback for the duration getter. It stays `null` until
		/// `GetGetCodeDuplicateFilterMillisecondsHandler` is first asked for it.
		/// </summary>
		static Delegate? cb_getCodeDuplicateFilterMilliseconds;
		/// <summary>
		/// Subclasses must implement both accessors. The getter maps to Java `()I` and the setter
		/// to `(I)V`. Each `Register` names the connector method in this class that supplies its
		/// native callback.
		/// </summary>
		public abstract unsafe int CodeDuplicateFilterMilliseconds { [Register ("getCodeDuplicateFilterMilliseconds", "()I", "GetGetCodeDuplicateFilterMillisecondsHandler")] get; [Register ("setCodeDuplicateFilterMilliseconds", "(I)V", "GetSetCodeDuplicateFilterMilliseconds_IHandler")] set; }

		/// <summary>
		/// Builds the delegate on the first request and returns the same instance on later
		/// requests. Because a static field holds it, the delegate stays reachable as long as Java
		/// may call through it.
		/// </summary>
		static Delegate GetGetCodeDuplicateFilterMillisecondsHandler ()
		{
			if (cb_getCodeDuplicateFilterMilliseconds == null)
				cb_getCodeDuplicateFilterMilliseconds = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCodeDuplicateFilterMilliseconds);
			return cb_getCodeDuplicateFilterMilliseconds;
		}

		/// <summary>
		/// Java calls this when the duration getter runs on a managed subclass. The Java `this`
		/// handle is mapped to its managed peer with `DoNotTransfer`, because that reference
		/// belongs to the JNI call and not to the wrapper.
		/// </summary>
		static int n_GetCodeDuplicateFilterMilliseconds (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A virtual call, so the subclass's override supplies the `int` that goes straight
			// back to Java with no conversion.
			return __this.CodeDuplicateFilterMilliseconds;
		}

		static Delegate? cb_setCodeDuplicateFilterMilliseconds_I;
		/// <summary>
		/// Same lazy create-and-cache pattern as the getter connector, here for the setter callback
		/// of signature `(I)V`.
		/// </summary>
		static Delegate GetSetCodeDuplicateFilterMilliseconds_IHandler ()
		{
			if (cb_setCodeDuplicateFilterMilliseconds_I == null)
				cb_setCodeDuplicateFilterMilliseconds_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCodeDuplicateFilterMilliseconds_I);
			return cb_setCodeDuplicateFilterMilliseconds_I;
		}

		/// <summary>
		/// The Java `int` arrives as `p0` and needs no conversion before it is given to the
		/// subclass setter.
		/// </summary>
		static void n_SetCodeDuplicateFilterMilliseconds_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CodeDuplicateFilterMilliseconds = p0;
		}

		static Delegate? cb_getEnabledSymbologies;
		/// <summary>
		/// Read-only from Java's side: only a getter with signature `()Ljava/util/HashSet;` is
		/// registered, so there is no setter callback for this property.
		/// </summary>
		public abstract unsafe global::Java.Util.HashSet EnabledSymbologies { [Register ("getEnabledSymbologies", "()Ljava/util/HashSet;", "GetGetEnabledSymbologiesHandler")] get; }

		static Delegate GetGetEnabledSymbologiesHandler ()
		{
			if (cb_getEnabledSymbologies == null)
				cb_getEnabledSymbologies = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEnabledSymbologies);
			return cb_getEnabledSymbologies;
		}

		/// <summary>
		/// Returns the subclass's set to Java as an object handle and not as a managed object.
		/// </summary>
		static IntPtr n_GetEnabledSymbologies (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// `ToLocalJniHandle` makes a new local reference to the returned set for the Java
			// caller. The managed wrapper keeps its own reference.
			return JNIEnv.ToLocalJniHandle (__this.EnabledSymbologies);
		}

		static Delegate? cb_getSelectionType;
		/// <summary>
		/// Subclasses must implement both accessors. They exchange the selection type as a Java
		/// object reference, in contrast to the primitive properties around it.
		/// </summary>
		public abstract unsafe global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType SelectionType { [Register ("getSelectionType", "()Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;", "GetGetSelectionTypeHandler")] get; [Register ("setSelectionType", "(Lcom/evsanix/datacapture/barcode/selection/internal/module/capture/NativeSelectionType;)V", "GetSetSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_Handler")] set; }

		static Delegate GetGetSelectionTypeHandler ()
		{
			if (cb_getSelectionType == null)
				cb_getSelectionType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSelectionType);
			return cb_getSelectionType;
		}

		/// <summary>
		/// The getter callback converts the subclass's `NativeSelectionType` into a local JNI
		/// reference for Java, the same way as `n_GetEnabledSymbologies`.
		/// </summary>
		static IntPtr n_GetSelectionType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SelectionType);
		}

		static Delegate? cb_setSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_;
		static Delegate GetSetSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_Handler ()
		{
			if (cb_setSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_ == null)
				cb_setSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_);
			return cb_setSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_;
		}

		/// <summary>
		/// Java passes the new value as a raw object handle. It is wrapped first, then assigned
		/// through the subclass setter.
		/// </summary>
		static void n_SetSelectionType_Lcom_evsanix_datacapture_barcode_selection_internal_module_capture_NativeSelectionType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// `DoNotTransfer` wraps the incoming argument without taking over its reference,
			// because JNI frees argument references itself. The `!` only silences the nullable
			// warning and adds no null check.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeSelectionType> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SelectionType = p0;
		}

		static Delegate? cb_getSingleBarcodeAutoDetectionEnabled;
		/// <summary>
		/// A boolean property mapped to Java `()Z` and `(Z)V`. The values cross as plain `bool`, so
		/// the callbacks below forward them with no wrapping.
		/// </summary>
		public abstract unsafe bool SingleBarcodeAutoDetectionEnabled { [Register ("getSingleBarcodeAutoDetectionEnabled", "()Z", "GetGetSingleBarcodeAutoDetectionEnabledHandler")] get; [Register ("setSingleBarcodeAutoDetectionEnabled", "(Z)V", "GetSetSingleBarcodeAutoDetectionEnabled_ZHandler")] set; }

		static Delegate GetGetSingleBarcodeAutoDetectionEnabledHandler ()
		{
			if (cb_getSingleBarcodeAutoDetectionEnabled == null)
				cb_getSingleBarcodeAutoDetectionEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetSingleBarcodeAutoDetectionEnabled);
			return cb_getSingleBarcodeAutoDetectionEnabled;
		}

		/// <summary>
		/// Finds the peer and returns the subclass's value directly to Java.
		/// </summary>
		static bool n_GetSingleBarcodeAutoDetectionEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SingleBarcodeAutoDetectionEnabled;
		}

		static Delegate? cb_setSingleBarcodeAutoDetectionEnabled_Z;
		static Delegate GetSetSingleBarcodeAutoDetectionEnabled_ZHandler ()
		{
			if (cb_setSingleBarcodeAutoDetectionEnabled_Z == null)
				cb_setSingleBarcodeAutoDetectionEnabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetSingleBarcodeAutoDetectionEnabled_Z);
			return cb_setSingleBarcodeAutoDetectionEnabled_Z;
		}

		/// <summary>
		/// Assigns the incoming Java boolean `p0` through the subclass setter.
		/// </summary>
		static void n_SetSingleBarcodeAutoDetectionEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SingleBarcodeAutoDetectionEnabled = p0;
		}

		static Delegate? cb_getSwipeGesturesEnabled;
		/// <summary>
		/// Another boolean property wired exactly like `SingleBarcodeAutoDetectionEnabled`: a lazy
		/// connector plus a forwarding callback for each accessor.
		/// </summary>
		public abstract unsafe bool SwipeGesturesEnabled { [Register ("getSwipeGesturesEnabled", "()Z", "GetGetSwipeGesturesEnabledHandler")] get; [Register ("setSwipeGesturesEnabled", "(Z)V", "GetSetSwipeGesturesEnabled_ZHandler")] set; }

		static Delegate GetGetSwipeGesturesEnabledHandler ()
		{
			if (cb_getSwipeGesturesEnabled == null)
				cb_getSwipeGesturesEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetSwipeGesturesEnabled);
			return cb_getSwipeGesturesEnabled;
		}

		static bool n_GetSwipeGesturesEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SwipeGesturesEnabled;
		}

		static Delegate? cb_setSwipeGesturesEnabled_Z;
		/// <summary>
		/// Caches the setter callback after its first creation, so Java always gets the same
		/// delegate for `(Z)V`.
		/// </summary>
		static Delegate GetSetSwipeGesturesEnabled_ZHandler ()
		{
			if (cb_setSwipeGesturesEnabled_Z == null)
				cb_setSwipeGesturesEnabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetSwipeGesturesEnabled_Z);
			return cb_setSwipeGesturesEnabled_Z;
		}

		static void n_SetSwipeGesturesEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SwipeGesturesEnabled = p0;
		}

		static Delegate? cb_getTapGestureForSelectionEnabled;
		/// <summary>
		/// Also a boolean property with its own cached getter and setter callbacks. Its getter and
		/// setter names and signatures must stay in step with the Java class.
		/// </summary>
		public abstract unsafe bool TapGestureForSelectionEnabled { [Register ("getTapGestureForSelectionEnabled", "()Z", "GetGetTapGestureForSelectionEnabledHandler")] get; [Register ("setTapGestureForSelectionEnabled", "(Z)V", "GetSetTapGestureForSelectionEnabled_ZHandler")] set; }

		static Delegate GetGetTapGestureForSelectionEnabledHandler ()
		{
			if (cb_getTapGestureForSelectionEnabled == null)
				cb_getTapGestureForSelectionEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetTapGestureForSelectionEnabled);
			return cb_getTapGestureForSelectionEnabled;
		}

		static bool n_GetTapGestureForSelectionEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TapGestureForSelectionEnabled;
		}

		static Delegate? cb_setTapGestureForSelectionEnabled_Z;
		/// <summary>
		/// Lazily creates and caches the setter callback for the `(Z)V` signature.
		/// </summary>
		static Delegate GetSetTapGestureForSelectionEnabled_ZHandler ()
		{
			if (cb_setTapGestureForSelectionEnabled_Z == null)
				cb_setTapGestureForSelectionEnabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetTapGestureForSelectionEnabled_Z);
			return cb_setTapGestureForSelectionEnabled_Z;
		}

		static void n_SetTapGestureForSelectionEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TapGestureForSelectionEnabled = p0;
		}

		static Delegate? cb_enableSymbologies_Ljava_util_HashSet_;
		/// <summary>
		/// Abstract method that takes a Java `HashSet`. Java calls into the subclass through the
		/// connector and callback below.
		/// </summary>
		[Register ("enableSymbologies", "(Ljava/util/HashSet;)V", "GetEnableSymbologies_Ljava_util_HashSet_Handler")]
		public abstract unsafe void EnableSymbologies (global::Java.Util.HashSet p0);

		static Delegate GetEnableSymbologies_Ljava_util_HashSet_Handler ()
		{
			if (cb_enableSymbologies_Ljava_util_HashSet_ == null)
				cb_enableSymbologies_Ljava_util_HashSet_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_EnableSymbologies_Ljava_util_HashSet_);
			return cb_enableSymbologies_Ljava_util_HashSet_;
		}

		/// <summary>
		/// Wraps both the Java `this` and the set argument without taking over their references,
		/// then calls the subclass's `EnableSymbologies`.
		/// </summary>
		static void n_EnableSymbologies_Ljava_util_HashSet_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.EnableSymbologies (p0);
		}

		static Delegate? cb_getProperty_Ljava_lang_String_;
		/// <summary>
		/// Abstract lookup keyed by a Java string that returns an `int`. The key may be `null` on
		/// the managed side.
		/// </summary>
		[Register ("getProperty", "(Ljava/lang/String;)I", "GetGetProperty_Ljava_lang_String_Handler")]
		public abstract unsafe int GetProperty (string? p0);

		static Delegate GetGetProperty_Ljava_lang_String_Handler ()
		{
			if (cb_getProperty_Ljava_lang_String_ == null)
				cb_getProperty_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetProperty_Ljava_lang_String_);
			return cb_getProperty_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string key into a managed string before calling the subclass, and
		/// returns the `int` result to Java unchanged.
		/// </summary>
		static int n_GetProperty_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// `JNIEnv.GetString` copies the Java string's text into a new managed string.
			// `DoNotTransfer` leaves the argument reference for JNI to free.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetProperty (p0);
			return __ret;
		}

		static Delegate? cb_setFloatProperty_Ljava_lang_String_F;
		/// <summary>
		/// Abstract setter that takes a string key and a `float` value, registered with Java
		/// signature `(Ljava/lang/String;F)V`.
		/// </summary>
		[Register ("setFloatProperty", "(Ljava/lang/String;F)V", "GetSetFloatProperty_Ljava_lang_String_FHandler")]
		public abstract unsafe void SetFloatProperty (string? p0, float p1);

		static Delegate GetSetFloatProperty_Ljava_lang_String_FHandler ()
		{
			if (cb_setFloatProperty_Ljava_lang_String_F == null)
				cb_setFloatProperty_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLF_V) n_SetFloatProperty_Ljava_lang_String_F);
			return cb_setFloatProperty_Ljava_lang_String_F;
		}

		/// <summary>
		/// Only the key needs converting. The `float` reaches the subclass exactly as Java passed
		/// it.
		/// </summary>
		static void n_SetFloatProperty_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFloatProperty (p0, p1);
		}

		static Delegate? cb_setProperty_Ljava_lang_String_I;
		/// <summary>
		/// Integer counterpart of `SetFloatProperty`, registered with signature
		/// `(Ljava/lang/String;I)V`.
		/// </summary>
		[Register ("setProperty", "(Ljava/lang/String;I)V", "GetSetProperty_Ljava_lang_String_IHandler")]
		public abstract unsafe void SetProperty (string? p0, int p1);

		static Delegate GetSetProperty_Ljava_lang_String_IHandler ()
		{
			if (cb_setProperty_Ljava_lang_String_I == null)
				cb_setProperty_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetProperty_Ljava_lang_String_I);
			return cb_setProperty_Ljava_lang_String_I;
		}

		/// <summary>
		/// Converts the key into a managed string and passes the `int` through to the subclass's
		/// `SetProperty`.
		/// </summary>
		static void n_SetProperty_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetProperty (p0, p1);
		}

		static Delegate? cb_setStringProperty_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Setter whose key and value are both Java strings. Either may arrive as `null` on the
		/// managed side.
		/// </summary>
		[Register ("setStringProperty", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetStringProperty_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract unsafe void SetStringProperty (string? p0, string? p1);

		static Delegate GetSetStringProperty_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setStringProperty_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setStringProperty_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetStringProperty_Ljava_lang_String_Ljava_lang_String_);
			return cb_setStringProperty_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Each string argument is copied into its own managed string before the subclass's
		/// `SetStringProperty` is called.
		/// </summary>
		static void n_SetStringProperty_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Converted the same way as the key: a copy is made, and the JNI argument reference is
			// not taken over.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetStringProperty (p0, p1);
		}

		static Delegate? cb_setSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_Z;
		/// <summary>
		/// The managed `Symbology` type lives in a different namespace from the Java class path in
		/// the signature. The binding links the two through the registered Java type name.
		/// </summary>
		[Register ("setSymbologyEnabled", "(Lcom/evsanix/datacapture/barcode/data/Symbology;Z)V", "GetSetSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_ZHandler")]
		public abstract unsafe void SetSymbologyEnabled (global::Evsanix.DataCapture.Barcode.Data.Platform.Android.Symbology? p0, bool p1);

		static Delegate GetSetSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_ZHandler ()
		{
			if (cb_setSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_Z == null)
				cb_setSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_SetSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_Z);
			return cb_setSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_Z;
		}

		/// <summary>
		/// Wraps the incoming symbology handle as a managed peer. The `bool` flag passes through
		/// unchanged.
		/// </summary>
		static void n_SetSymbologyEnabled_Lcom_evsanix_datacapture_barcode_data_Symbology_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Barcode.Selection.Internal.Module.Capture.NativeBarcodeSelectionSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The `!` does not check for `null`, so a `null` symbology from Java reaches
			// `SetSymbologyEnabled` as `null`.
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.Symbology> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSymbologyEnabled (p0, p1);
		}

		/// <summary>
		/// The one member table for this class. It ties the Java class name to this managed type,
		/// and every static call, `class_ref`, `JniPeerMembers` and both threshold properties read
		/// from it. As a static initializer it runs before any static method of the type can use
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/selection/internal/module/capture/NativeBarcodeSelectionSettings", typeof (NativeBarcodeSelectionSettings));
	}
}
