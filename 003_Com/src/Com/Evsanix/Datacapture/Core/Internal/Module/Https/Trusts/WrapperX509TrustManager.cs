/*
 * Binds a Java X509 trust manager class whose constructor takes another javax.net.ssl
 * X509TrustManager. The constructor creates the Java object around that argument. The three
 * trust-manager methods are sealed overrides that call this Java class's own implementations
 * non-virtually, marshalling certificate arrays and strings across JNI and releasing the local
 * references afterwards. As with any X509TrustManager, the check methods return nothing and report
 * a rejected chain by throwing.
 */
using Android.Runtime;
using Java.Interop;
using Java.Security.Cert;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Https.Trusts
{
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/core/internal/module/https/trusts/WrapperX509TrustManager", DoNotGenerateAcw = true)]
    public class WrapperX509TrustManager : global::Com.Evsanix.Datacapture.Core.Internal.Module.Https.Trusts.ExtendedX509TrustManager
    {
        /// <summary>
        /// Peer table for the Java class; the constructor and all three method calls look up their
        /// JNI signatures here.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/https/trusts/WrapperX509TrustManager", typeof(WrapperX509TrustManager));

        // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='WrapperX509TrustManager']"
        internal static new IntPtr class_ref
        {
            // Handle of the bound Java class, hiding the base class's member of the same name.
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Reports the bound Java class to the runtime base, with ThresholdType below supplying the
        /// matching managed type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java object without running a Java constructor.
        /// </summary>
        protected WrapperX509TrustManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='WrapperX509TrustManager']/constructor[@name='WrapperX509TrustManager' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.X509TrustManager']]"
        [Register(".ctor", "(Ljavax/net/ssl/X509TrustManager;)V", "")]
        public unsafe WrapperX509TrustManager(global::Javax.Net.Ssl.IX509TrustManager? p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early if a Java object is already attached to this peer.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The interface value is cast to Java.Lang.Object to reach its JNI handle, and
                // null is passed as a Java null.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // Creates the Java object for the runtime type, binds it while taking over its
                // local reference, then runs the one-argument Java constructor with the same
                // argument slot.
                var __r = _members.InstanceMethods.StartCreateInstance("(Ljavax/net/ssl/X509TrustManager;)V", GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljavax/net/ssl/X509TrustManager;)V", this, __args);
            }
            finally
            {
                // Keeps the passed trust manager's wrapper alive until the Java constructor has
                // finished.
                GC.KeepAlive(p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='WrapperX509TrustManager']/method[@name='checkClientTrusted' and count(parameter)=2 and parameter[1][@type='java.security.cert.X509Certificate[]'] and parameter[2][@type='java.lang.String']]"
        [Register("checkClientTrusted", "([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", "")]
        public sealed override unsafe void CheckClientTrusted(global::Java.Security.Cert.X509Certificate[]? p0, string? p1)
        {
            // Copies the managed certificates into a new Java array and the string into a Java
            // string, both as local references.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                __args[1] = new JniArgumentValue(native_p1);
                // The non-virtual call runs this Java class's own checkClientTrusted. A rejection
                // arrives as a thrown Java exception rather than a return value.
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("checkClientTrusted.([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                // Copies the Java array's elements back into the managed array so any changes made
                // by Java reach the caller, then frees the array. A null array has nothing to copy
                // or free, while the string reference is released in every case.
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
                JNIEnv.DeleteLocalRef(native_p1);
                GC.KeepAlive(p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='WrapperX509TrustManager']/method[@name='checkServerTrusted' and count(parameter)=2 and parameter[1][@type='java.security.cert.X509Certificate[]'] and parameter[2][@type='java.lang.String']]"
        [Register("checkServerTrusted", "([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", "")]
        public sealed override unsafe void CheckServerTrusted(global::Java.Security.Cert.X509Certificate[]? p0, string? p1)
        {
            // Same marshalling and clean-up as CheckClientTrusted, here for checkServerTrusted.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                __args[1] = new JniArgumentValue(native_p1);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("checkServerTrusted.([Ljava/security/cert/X509Certificate;Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
                JNIEnv.DeleteLocalRef(native_p1);
                GC.KeepAlive(p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.https.trusts']/class[@name='WrapperX509TrustManager']/method[@name='getAcceptedIssuers' and count(parameter)=0]"
        [Register("getAcceptedIssuers", "()[Ljava/security/cert/X509Certificate;", "")]
        public sealed override unsafe global::Java.Security.Cert.X509Certificate[] GetAcceptedIssuers()
        {
            const string __id = "getAcceptedIssuers.()[Ljava/security/cert/X509Certificate;";
            // Calls the Java getAcceptedIssuers directly. GetArray turns the returned Java array
            // into managed certificate wrappers and, through TransferLocalRef, releases the local
            // reference afterwards.
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
            return (global::Java.Security.Cert.X509Certificate[]) global::Android.Runtime.JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Java.Security.Cert.X509Certificate));
        }
    }
}
