/*
 * Lets managed code both call and implement a Java X509 trust manager that adds a server check
 * taking a host string. Calls from C# into Java go through wrapper methods: they turn the
 * arguments into JNI references, invoke the Java method by name and signature, copy the
 * certificate array back and release the references. Calls from Java into a C# subclass arrive at
 * the static n_ callbacks. The runtime finds these through the Get...Handler methods named in each
 * Register attribute, and each callback wraps the raw handles and dispatches to the override. The
 * invoker class wraps Java instances that have no managed type, forwarding the abstract members to
 * Java.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;
using Javax.Net.Ssl;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https.Trusts {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/trusts/ExtendedX509TrustManager", DoNotGenerateAcw=true)]
	public abstract class ExtendedX509TrustManager : global::Java.Lang.Object, global::Javax.Net.Ssl.IX509TrustManager {
		/// <summary>
		/// Holds the delegate once it is created. The static reference keeps the delegate from
		/// being collected while Java may still call through it.
		/// </summary>
		static Delegate? cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Returned to the runtime when it registers the Java native method. Its name must match
		/// the third argument of the Register attribute on CheckServerTrusted.
		/// </summary>
		static Delegate GetCheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// There is no lock here, so two threads making the first call at the same time can
			// each create a delegate; the last assignment is the one kept.
			if (cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_CheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_);
			return cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for Java calling checkServerTrusted with a chain, an auth type and a host.
		/// The first two arguments are the JNI environment and the Java "this".
		/// </summary>
		static void n_CheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_chain, IntPtr native_authType, IntPtr native_host)
		{
			// DoNotTransfer is used because the Java caller's frame owns these handles, so the
			// wrappers must not free them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.Trusts.ExtendedX509TrustManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java array elements into a new managed array. A null Java array gives
			// null.
			global::Java.Security.Cert.X509Certificate[]? chain = (global::Java.Security.Cert.X509Certificate[]?) global::Android.Runtime.JNIEnv.GetArray (native_chain, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Security.Cert.X509Certificate));
			string? authType = global::Android.Runtime.JNIEnv.GetString (native_authType, JniHandleOwnership.DoNotTransfer);
			string? host = global::Android.Runtime.JNIEnv.GetString (native_host, JniHandleOwnership.DoNotTransfer);
			// The ! operators only silence warnings, so null values reach the override unchanged
			// and overrides must handle them. Under the X509TrustManager contract, a check rejects
			// a chain by throwing, and the wrapper built by CreateDelegate passes that exception
			// to the Java caller.
			__this.CheckServerTrusted (chain!, authType!, host!);
			// Writes the managed elements back into the Java array, so entries the override
			// replaced are visible to the Java caller.
			if (chain != null)
				global::Android.Runtime.JNIEnv.CopyArray (chain, native_chain);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/method[@name='checkServerTrusted' and count(parameter)=3 and parameter[1][@type='java.security.cert.X509Certificate[]'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("checkServerTrusted", "([Ljava/security/cert/X509Certificate;Ljava/lang/String;Ljava/lang/String;)V", "GetCheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void CheckServerTrusted (global::Java.Security.Cert.X509Certificate[]? chain, string? authType, string? host)
		{
			// Creates new Java local references for the array and strings. A null argument yields
			// a zero handle.
			IntPtr native_chain = JNIEnv.NewArray (chain);
			IntPtr native_authType = JNIEnv.NewString (authType);
			IntPtr native_host = JNIEnv.NewString (host);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_chain);
				__args [1] = new JniArgumentValue (native_authType);
				__args [2] = new JniArgumentValue (native_host);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("checkServerTrusted.([Ljava/security/cert/X509Certificate;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Copies the Java elements back into the caller's managed array and then frees the
				// array reference. A null chain has no Java array to copy or free.
				if (chain != null) {
					JNIEnv.CopyArray (native_chain, chain);
					JNIEnv.DeleteLocalRef (native_chain);
				}
				JNIEnv.DeleteLocalRef (native_authType);
				JNIEnv.DeleteLocalRef (native_host);
				// Keeps the chain and its certificate wrappers reachable until the Java call has
				// returned.
				global::System.GC.KeepAlive (chain);
			}
		}

		/// <summary>
		/// Cached delegate for the two-argument client check. It follows the same lazy, unlocked
		/// creation as the server-check handler.
		/// </summary>
		static Delegate? cb_checkClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetCheckClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Handler ()
		{
			if (cb_checkClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_ == null)
				cb_checkClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_CheckClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_);
			return cb_checkClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for Java calling checkClientTrusted. It marshals only the chain and the auth
		/// type, then copies the chain back after the override returns.
		/// </summary>
		static void n_CheckClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_chain, IntPtr native_authType)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.Trusts.ExtendedX509TrustManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Security.Cert.X509Certificate[]? chain = (global::Java.Security.Cert.X509Certificate[]?) global::Android.Runtime.JNIEnv.GetArray (native_chain, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Security.Cert.X509Certificate));
			string? authType = global::Android.Runtime.JNIEnv.GetString (native_authType, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the abstract CheckClientTrusted, so the managed subclass's
			// implementation decides the result. Throwing rejects the chain.
			__this.CheckClientTrusted (chain!, authType!);
			if (chain != null)
				global::Android.Runtime.JNIEnv.CopyArray (chain, native_chain);
		}
#pragma warning restore 0169

		/// <summary>
		/// Serves the two-argument checkServerTrusted overload. Its name differs from the
		/// three-argument field only by the missing final string, so each overload registers its
		/// own handler.
		/// </summary>
		static Delegate? cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetCheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Handler ()
		{
			if (cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_ == null)
				cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_CheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_);
			return cb_checkServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_;
		}

		/// <summary>
		/// Same flow as the three-argument callback, without the host.
		/// </summary>
		static void n_CheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_chain, IntPtr native_authType)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.Trusts.ExtendedX509TrustManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Security.Cert.X509Certificate[]? chain = (global::Java.Security.Cert.X509Certificate[]?) global::Android.Runtime.JNIEnv.GetArray (native_chain, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Security.Cert.X509Certificate));
			string? authType = global::Android.Runtime.JNIEnv.GetString (native_authType, JniHandleOwnership.DoNotTransfer);
			__this.CheckServerTrusted (chain!, authType!);
			if (chain != null)
				global::Android.Runtime.JNIEnv.CopyArray (chain, native_chain);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for getAcceptedIssuers, created the first time the runtime asks for it.
		/// </summary>
		static Delegate? cb_getAcceptedIssuers;
#pragma warning disable 0169
		static Delegate GetGetAcceptedIssuersHandler ()
		{
			if (cb_getAcceptedIssuers == null)
				cb_getAcceptedIssuers = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAcceptedIssuers);
			return cb_getAcceptedIssuers;
		}

		/// <summary>
		/// Wraps the Java "this", asks the managed override for its issuers, and returns them to
		/// Java as a newly created array reference.
		/// </summary>
		static IntPtr n_GetAcceptedIssuers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.Trusts.ExtendedX509TrustManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewArray makes a new Java array from the managed result, and Java receives it as the
			// method's return value.
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetAcceptedIssuers ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method IDs bound to this abstract type, kept separate from the invoker's own table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/trusts/ExtendedX509TrustManager", typeof (ExtendedX509TrustManager));
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the base class the Java class handle it uses when calls are routed directly to
		/// Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java reference that already exists, instead of creating a new Java
		/// object.
		/// </summary>
		protected ExtendedX509TrustManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/constructor[@name='ExtendedX509TrustManager' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ExtendedX509TrustManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java object exists and this constructor is only
			// attaching the managed peer, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() makes Java create the class that matches the actual managed
			// subclass, so Java calls reach its overrides.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is set between start and finish so the managed peer is registered before
			// the Java constructor runs. Callbacks made during construction can then find this
			// object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/method[@name='checkClientTrusted' and count(parameter)=2 and parameter[1][@type='java.security.cert.X509Certificate[]'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkClientTrusted", "([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", "GetCheckClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Handler")]
		public abstract void CheckClientTrusted (global::Java.Security.Cert.X509Certificate[]? chain, string? authType);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/method[@name='checkServerTrusted' and count(parameter)=2 and parameter[1][@type='java.security.cert.X509Certificate[]'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkServerTrusted", "([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", "GetCheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Handler")]
		public abstract void CheckServerTrusted (global::Java.Security.Cert.X509Certificate[]? chain, string? authType);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/method[@name='getAcceptedIssuers' and count(parameter)=0]"
		[Register ("getAcceptedIssuers", "()[Ljava/security/cert/X509Certificate;", "GetGetAcceptedIssuersHandler")]
		public abstract global::Java.Security.Cert.X509Certificate[] GetAcceptedIssuers ();

	}

	/// <summary>
	/// Wraps Java objects of this class that have no managed counterpart. Its overrides forward
	/// each abstract method to Java rather than running managed logic.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/https/trusts/ExtendedX509TrustManager", DoNotGenerateAcw=true)]
	internal class ExtendedX509TrustManagerInvoker : ExtendedX509TrustManager {
		/// <summary>
		/// Takes over or borrows the given handle according to transfer, as the base constructor
		/// does.
		/// </summary>
		public ExtendedX509TrustManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// A separate ID table whose managed type is the invoker, so its lookups do not mix with
		/// those of the abstract class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/https/trusts/ExtendedX509TrustManager", typeof (ExtendedX509TrustManagerInvoker));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/method[@name='checkClientTrusted' and count(parameter)=2 and parameter[1][@type='java.security.cert.X509Certificate[]'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkClientTrusted", "([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", "GetCheckClientTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Handler")]
		public override unsafe void CheckClientTrusted (global::Java.Security.Cert.X509Certificate[]? chain, string? authType)
		{
			// Marshals the chain and auth type into Java references. A null argument becomes a
			// zero handle.
			IntPtr native_chain = JNIEnv.NewArray (chain);
			IntPtr native_authType = JNIEnv.NewString (authType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_chain);
				__args [1] = new JniArgumentValue (native_authType);
				// InvokeAbstractVoidMethod always dispatches virtually, so the concrete Java
				// subclass's checkClientTrusted runs. A Java exception from a rejected chain
				// reaches the managed caller.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("checkClientTrusted.([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", this, __args);
			} finally {
				// Copies any entries Java replaced back into the caller's array before the Java
				// array reference is freed.
				if (chain != null) {
					JNIEnv.CopyArray (native_chain, chain);
					JNIEnv.DeleteLocalRef (native_chain);
				}
				JNIEnv.DeleteLocalRef (native_authType);
				global::System.GC.KeepAlive (chain);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/method[@name='checkServerTrusted' and count(parameter)=2 and parameter[1][@type='java.security.cert.X509Certificate[]'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkServerTrusted", "([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", "GetCheckServerTrusted_arrayLjava_security_cert_X509Certificate_Ljava_lang_String_Handler")]
		public override unsafe void CheckServerTrusted (global::Java.Security.Cert.X509Certificate[]? chain, string? authType)
		{
			// Marshals the arguments the same way as CheckClientTrusted; only the Java method
			// invoked differs.
			IntPtr native_chain = JNIEnv.NewArray (chain);
			IntPtr native_authType = JNIEnv.NewString (authType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_chain);
				__args [1] = new JniArgumentValue (native_authType);
				// A rejection by Java's checkServerTrusted arrives here as a thrown exception. The
				// finally block still releases the references.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("checkServerTrusted.([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", this, __args);
			} finally {
				if (chain != null) {
					JNIEnv.CopyArray (native_chain, chain);
					JNIEnv.DeleteLocalRef (native_chain);
				}
				JNIEnv.DeleteLocalRef (native_authType);
				global::System.GC.KeepAlive (chain);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='ExtendedX509TrustManager']/method[@name='getAcceptedIssuers' and count(parameter)=0]"
		[Register ("getAcceptedIssuers", "()[Ljava/security/cert/X509Certificate;", "GetGetAcceptedIssuersHandler")]
		public override unsafe global::Java.Security.Cert.X509Certificate[] GetAcceptedIssuers ()
		{
			// No arguments are marshalled, so the finally block has nothing to release.
			const string __id = "getAcceptedIssuers.()[Ljava/security/cert/X509Certificate;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Copies the Java array into a new managed array and releases the Java reference.
				// Changing the returned array does not affect the Java object.
				return (global::Java.Security.Cert.X509Certificate[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Security.Cert.X509Certificate));
			} finally {
			}
		}

	}
}
