/*
 * Binds the Java class Localizer so C# can use it in both directions. Its one abstract method maps
 * two strings to a string. A Java Localizer with no C# subclass is wrapped in LocalizerInvoker,
 * whose override turns both arguments into Java strings and calls the Java method. When a C#
 * subclass overrides GetLocalizedString, Java calls reach it through the static n_ method that the
 * handler getter in Register supplies. Strings are converted fresh at each crossing, so neither
 * side holds the other's string objects.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Internal.Sdk.Bar
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='Localizer']"
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/Localizer", DoNotGenerateAcw=true)]
	public abstract partial class Localizer : global::Java.Lang.Object {

		/// <summary>
		/// The JNI signature declares two java.lang.String arguments and a String result.
		/// </summary>
		[Register ("getLocalizedString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetLocalizedString_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract string GetLocalizedString (string p0, string p1);

		/// <summary>
		/// JNI class handle from the member table. ThresholdClass returns the same handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ThresholdType is the managed type for this binding level. The invoker overrides it with
		/// its own type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Localizer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getLocalizedString_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the callback delegate on the first request and caches it in the static field.
		/// _JniMarshal_PPLL_L takes the environment pointer, the object and two references, and
		/// returns one reference.
		/// </summary>
		static Delegate GetGetLocalizedString_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_getLocalizedString_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_getLocalizedString_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetLocalizedString_Ljava_lang_String_Ljava_lang_String_);
			return cb_getLocalizedString_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts both Java strings to C# strings without taking over their references. It then
		/// calls the override and returns a new Java string holding the result.
		/// </summary>
		static IntPtr n_GetLocalizedString_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Evsanix.Internal.Sdk.Bar.Localizer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Internal.Sdk.Bar.Localizer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetLocalizedString (p0, p1));
		}

		/// <summary>
		/// Member table used for the class lookups and for the constructor call below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/Localizer", typeof (Localizer));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='Localizer']/constructor[@name='Localizer' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Localizer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If Java already created the object and the runtime is building its C# peer, the
			// handle is set and no Java constructor runs.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// GetType() lets a C# subclass be created as its own Java class. The handle is
				// stored before FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, __args);
			} finally {
			}
		}
	}

	/// <summary>
	/// Concrete wrapper for a Java Localizer that has no C# subclass. Its override forwards to the
	/// Java object.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/Localizer", DoNotGenerateAcw=true)]
	internal class LocalizerInvoker : Localizer {
		public LocalizerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// This member table is keyed to LocalizerInvoker, so ManagedPeerType reports the invoker
		/// type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/Localizer", typeof (LocalizerInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='Localizer']/method[@name='getLocalizedString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("getLocalizedString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetLocalizedString_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe override string GetLocalizedString (string p0, string p1)
		{
			// Each argument becomes a new local Java string. Both are deleted in the finally
			// block, after the call returns or throws, so repeated calls do not pile up local
			// references.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The id joins the Java method name and its JNI signature with a dot. The call is
				// virtual, so the Java object's own implementation runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getLocalizedString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// TransferLocalRef lets the conversion free the local reference that Java
				// returned.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

	}

}
