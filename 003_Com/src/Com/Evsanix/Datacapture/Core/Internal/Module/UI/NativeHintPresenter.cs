/*
 * Defines the managed side of an abstract Java presenter with three operations: showing a hint
 * from a text and a style, updating the style of that hint, and hiding it. A managed subclass
 * overrides the abstract methods. When Java calls showHint, updateHint or hideHint on such an
 * object, the runtime uses the connector name in each Register attribute to get a cached delegate,
 * whose n_ method finds the managed peer and calls the override. The public constructor creates a
 * matching Java object; the handle constructor only wraps one that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeHintPresenter", DoNotGenerateAcw=true)]
	public abstract class NativeHintPresenter : global::Java.Lang.Object {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']/method[@name='hideHint' and count(parameter)=0]"
		[Register ("hideHint", "()V", "GetHideHintHandler")]
		public abstract void HideHint ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']/method[@name='showHint' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.internal.module.ui.NativeHintStyle']]"
		[Register ("showHint", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintStyle;)V", "GetShowHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_Handler")]
		public abstract void ShowHint (string p0, global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']/method[@name='updateHint' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeHintStyle']]"
		[Register ("updateHint", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintStyle;)V", "GetUpdateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_Handler")]
		public abstract void UpdateHint (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle? p0);

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists, for example one passed in
		/// from Java. No Java constructor runs here.
		/// </summary>
		protected NativeHintPresenter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']/constructor[@name='NativeHintPresenter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeHintPresenter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A non-zero handle means the Java side is already constructing this object and is
			// activating its managed peer. In that case a second Java instance must not be
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passes the runtime type of this object, not NativeHintPresenter, so the Java object
			// created is of the class generated for the managed subclass, whose methods call back
			// into the overrides.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The handle is bound between the two steps so the managed peer is registered before
			// FinishCreateInstance runs the Java constructor. Any callback made during that
			// constructor can then find this object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Holds the delegate for hideHint. It is static, so all instances share one per method.
		/// </summary>
		static Delegate? cb_hideHint;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the connector string in the Register attribute on HideHint, so the
		/// compiler sees no direct use and the unused warning is turned off. The first call builds
		/// the delegate and later calls return the cached one.
		/// </summary>
		static Delegate GetHideHintHandler ()
		{
			if (cb_hideHint == null)
				cb_hideHint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_HideHint);
			return cb_hideHint;
		}

		/// <summary>
		/// Called from Java. DoNotTransfer is used because the this reference belongs to the JNI
		/// call frame and Java frees it, not the wrapper.
		/// </summary>
		static void n_HideHint (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintPresenter __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintPresenter> (native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.HideHint ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same lazy caching as cb_hideHint, but for the two-argument showHint. The
		/// marshal delegate type must match the four pointer parameters and void return of the n_
		/// method it wraps.
		/// </summary>
		static Delegate? cb_showHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_;
#pragma warning disable 0169
		static Delegate GetShowHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_Handler ()
		{
			if (cb_showHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_ == null)
				cb_showHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ShowHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_);
			return cb_showHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_;
		}

		static void n_ShowHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintPresenter __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintPresenter> (native__this, JniHandleOwnership.DoNotTransfer)!;
			// Both arguments are read with DoNotTransfer, leaving their local references to the
			// JNI frame. The string is copied into a managed string, and the style is wrapped as
			// its managed peer, reusing an existing one when there is one.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle? p1 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.ShowHint (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the updateHint delegate, built on first request in the same way as the two
		/// delegates above.
		/// </summary>
		static Delegate? cb_updateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_;
#pragma warning disable 0169
		static Delegate GetUpdateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_Handler ()
		{
			if (cb_updateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_ == null)
				cb_updateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_);
			return cb_updateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_;
		}

		static void n_UpdateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintPresenter __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintPresenter> (native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null style reference from Java becomes a null managed argument, so overrides of
			// UpdateHint receive null as the nullable parameter allows.
			global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.UpdateHint (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds the Java class name to this abstract type. Every constructor call and callback
		/// lookup above goes through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeHintPresenter", typeof (NativeHintPresenter));
	}
}
