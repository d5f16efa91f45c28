/*
 * Implements the abstract presenter for Java objects that have no managed subclass, so they can
 * still be used through the NativeHintPresenter type. Each override forwards directly to the Java
 * method of the same name through _members. Arguments go into a stack-allocated JNI argument
 * array, and anything the method created is released after the call, even if it throws.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/NativeHintPresenter", DoNotGenerateAcw=true)]
	internal class NativeHintPresenterInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintPresenter {
		/// <summary>
		/// Only wraps an existing Java reference; it never creates a Java object.
		/// </summary>
		public NativeHintPresenterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']/method[@name='hideHint' and count(parameter)=0]"
		[Register ("hideHint", "()V", "GetHideHintHandler")]
		public override unsafe void HideHint ()
		{
			// InvokeAbstractVoidMethod dispatches virtually on the Java object, so whichever Java
			// class implements hideHint runs.
			const string __id = "hideHint.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']/method[@name='showHint' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.evsanix.datacapture.core.internal.module.ui.NativeHintStyle']]"
		[Register ("showHint", "(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintStyle;)V", "GetShowHint_Ljava_lang_String_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_Handler")]
		public override unsafe void ShowHint (string? p0, global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle? p1)
		{
			const string __id = "showHint.(Ljava/lang/String;Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintStyle;)V";
			// A null p0 becomes a null JNI reference, so Java receives null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The array has one slot for each of the two parameters in the signature and lives
				// only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Frees the local string reference. GC.KeepAlive then keeps the p1 wrapper
				// reachable until the Java call has returned, so its handle stays valid while Java
				// uses it.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
			}
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='NativeHintPresenter']/method[@name='updateHint' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.ui.NativeHintStyle']]"
		[Register ("updateHint", "(Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintStyle;)V", "GetUpdateHint_Lcom_evsanix_datacapture_core_internal_module_ui_NativeHintStyle_Handler")]
		public override unsafe void UpdateHint (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.NativeHintStyle? p0)
		{
			const string __id = "updateHint.(Lcom/evsanix/datacapture/core/internal/module/ui/NativeHintStyle;)V";
			// The style is already a Java object, so no local reference is created. The try block
			// exists so that KeepAlive runs after the call even if it throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same Java class as the base but is bound to the invoker type, so ThresholdType
		/// reports NativeHintPresenterInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/NativeHintPresenter", typeof (NativeHintPresenterInvoker));
	}
}
