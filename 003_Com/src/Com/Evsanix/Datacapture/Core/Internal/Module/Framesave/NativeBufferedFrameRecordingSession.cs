/*
 * Exposes a Java recording-session class to .NET: the abstract class maps the Java type's three
 * instance calls and its static create factory, and the invoker subclass forwards those calls to a
 * Java instance through JNI. Calls can flow in both directions. Managed code calls the invoker,
 * which dispatches by JNI signature string through the shared peer-member table. Java calls into a
 * managed subclass arrive through the n_ entry methods, which the runtime finds through the
 * handler names in each Register attribute. Create returns a session that Java builds; the
 * parameterless constructor instead builds a Java object for a managed subclass.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.Framesave
{
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/core/internal/module/framesave/NativeBufferedFrameRecordingSession", DoNotGenerateAcw = true)]
    public abstract class NativeBufferedFrameRecordingSession : global::Java.Lang.Object
    {
        /// <summary>
        /// Peer table for this class, keyed by the Java class name and the managed type. Every
        /// property and call below looks up its JNI class, methods and constructors through it, so
        /// the name string must match the Java class exactly.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/framesave/NativeBufferedFrameRecordingSession", typeof(NativeBufferedFrameRecordingSession));

        // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']"
        internal static new IntPtr class_ref
        {
            // Returns the JNI handle of the Java class this type binds to; the new modifier hides
            // the base class's member of the same name.
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the same peer table to the Java.Lang.Object base, so base-class plumbing resolves
        /// members against this Java class.
        /// </summary>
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
        /// ThresholdClass and ThresholdType tell the runtime base which Java class and managed type
        /// this binding stands for, letting it tell this exact type apart from managed subclasses
        /// of it.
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
        /// Wraps an existing Java object instead of creating one. The transfer value says whether
        /// this wrapper takes over the passed JNI reference, as TransferLocalRef does in Create.
        /// </summary>
        protected NativeBufferedFrameRecordingSession(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Cached marshalling delegate for Java-to-managed calls of saveCapturedFramesAsync; it is
        /// built on first request and then reused.
        /// </summary>
        static Delegate? cb_saveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_;
#pragma warning disable 0169
        /// <summary>
        /// The runtime finds this method by the name given as the third Register argument below
        /// when it registers a managed subclass's native methods with Java. The null check builds
        /// the delegate lazily.
        /// </summary>
        static Delegate GetSaveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_Handler()
        {
            if (cb_saveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_ == null)
                cb_saveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_V)n_SaveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_);
            return cb_saveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_;
        }

        /// <summary>
        /// Runs when Java calls saveCapturedFramesAsync on an object backed by a managed subclass.
        /// It finds the managed peer for the Java this, converts the string and both Long
        /// references, then calls the abstract method so the subclass override runs. DoNotTransfer
        /// leaves the incoming references owned by the Java caller, and a Java null string or Long
        /// arrives as null.
        /// </summary>
        private static void n_SaveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            NativeBufferedFrameRecordingSession __this = global::Java.Lang.Object.GetObject<NativeBufferedFrameRecordingSession>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = global::Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Long? p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long>(native_p1, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Long? p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long>(native_p2, JniHandleOwnership.DoNotTransfer);
            __this.SaveCapturedFramesAsync(p0, p1, p2);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/method[@name='saveCapturedFramesAsync' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Long'] and parameter[3][@type='java.lang.Long']]"
        [Register("saveCapturedFramesAsync", "(Ljava/lang/String;Ljava/lang/Long;Ljava/lang/Long;)V", "GetSaveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_Handler")]
        public abstract void SaveCapturedFramesAsync(string? p0, global::Java.Lang.Long? p1, global::Java.Lang.Long? p2);

        /// <summary>
        /// Same lazy delegate cache and lookup pattern as above, for startRecordingAsync with its
        /// single frame-source argument.
        /// </summary>
        static Delegate? cb_startRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_;
#pragma warning disable 0169
        static Delegate GetStartRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler()
        {
            if (cb_startRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_ == null)
                cb_startRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_StartRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_);
            return cb_startRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_;
        }

        /// <summary>
        /// Entry from Java for startRecordingAsync: the frame-source handle becomes its managed
        /// wrapper, or null for a Java null, before the subclass override is called.
        /// </summary>
        private static void n_StartRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            NativeBufferedFrameRecordingSession __this = global::Java.Lang.Object.GetObject<NativeBufferedFrameRecordingSession>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.StartRecordingAsync(p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/method[@name='startRecordingAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSource']]"
        [Register("startRecordingAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetStartRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
        public abstract void StartRecordingAsync(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource? p0);

        /// <summary>
        /// Delegate cache for the argument-free stopRecordingAsync; n_StopRecordingAsync converts
        /// only the receiver.
        /// </summary>
        static Delegate? cb_stopRecordingAsync;
#pragma warning disable 0169
        static Delegate GetStopRecordingAsyncHandler()
        {
            if (cb_stopRecordingAsync == null)
                cb_stopRecordingAsync = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_StopRecordingAsync);
            return cb_stopRecordingAsync;
        }

        private static void n_StopRecordingAsync(IntPtr jnienv, IntPtr native__this)
        {
            NativeBufferedFrameRecordingSession __this = global::Java.Lang.Object.GetObject<NativeBufferedFrameRecordingSession>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.StopRecordingAsync();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/method[@name='stopRecordingAsync' and count(parameter)=0]"
        [Register("stopRecordingAsync", "()V", "GetStopRecordingAsyncHandler")]
        public abstract void StopRecordingAsync();

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/constructor[@name='NativeBufferedFrameRecordingSession' and count(parameter)=0]"
        [Register(".ctor", "()V", "")]
        public unsafe NativeBufferedFrameRecordingSession() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java object is already attached to this peer, so the
            // constructor returns without creating a second one.
            if (Handle != IntPtr.Zero)
                return;

            // Creation takes three steps. StartCreateInstance allocates the Java object for
            // GetType(), so a managed subclass gets its own Java class rather than this one.
            // SetHandle then binds it to this peer, taking over the local reference.
            // FinishCreateInstance runs the ()V Java constructor, after the handle is already
            // bound.
            var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/method[@name='create' and count(parameter)=2 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.capture.NativeDataCaptureContext'] and parameter[2][@type='int']]"
        [Register("create", "(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;I)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeBufferedFrameRecordingSession;", "")]
        public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeBufferedFrameRecordingSession? Create(global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Capture.NativeDataCaptureContext? context, int frameCapacity)
        {
            try
            {
                // Two JNI argument slots on the stack, in the order of the Java signature: the
                // context object, then frameCapacity as a jint. A null context is passed as a Java
                // null.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : context.Handle);
                __args[1] = new JniArgumentValue(frameCapacity);
                // Calls the static Java factory. The key string is the method name, a dot and its
                // exact JNI signature, and must match the Register attribute above.
                var __rm = _members.StaticMethods.InvokeObjectMethod("create.(Lcom/evsanix/datacapture/core/internal/sdk/capture/NativeDataCaptureContext;I)Lcom/evsanix/datacapture/core/internal/module/framesave/NativeBufferedFrameRecordingSession;", __args);
                // TransferLocalRef lets the returned wrapper take ownership of the local reference
                // from the call, and a Java null result comes back as null.
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeBufferedFrameRecordingSession>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the context wrapper alive until the JNI call ends, so its handle cannot be
                // released by a finalizer while Java is still using it.
                GC.KeepAlive(context);
            }
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']"
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/internal/module/framesave/NativeBufferedFrameRecordingSession", DoNotGenerateAcw = true)]
    internal class NativeBufferedFrameRecordingSessionInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Module.Framesave.NativeBufferedFrameRecordingSession
    {

        /// <summary>
        /// Concrete wrapper for Java instances of the abstract class. It only wraps an existing
        /// handle and never creates a Java object.
        /// </summary>
        public NativeBufferedFrameRecordingSessionInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// Separate peer table keyed to the invoker type but to the same Java class, so its calls
        /// resolve against the abstract class's Java methods.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/framesave/NativeBufferedFrameRecordingSession", typeof(NativeBufferedFrameRecordingSessionInvoker));

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Reports the invoker as the threshold type; ThresholdClass is inherited and is still the
        /// Java class handle.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/method[@name='saveCapturedFramesAsync' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Long'] and parameter[3][@type='java.lang.Long']]"
        [global::Android.Runtime.Register("saveCapturedFramesAsync", "(Ljava/lang/String;Ljava/lang/Long;Ljava/lang/Long;)V", "GetSaveCapturedFramesAsync_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_Long_Handler")]
        public override unsafe void SaveCapturedFramesAsync(string? p0, global::Java.Lang.Long? p1, global::Java.Lang.Long? p2)
        {
            // Converts the managed string to a new Java string local reference. The finally block
            // releases it even if the Java call throws.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(native_p0);
                // The two Long arguments are already Java objects, so only their handles are
                // passed, and null becomes a Java null.
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                __args[2] = new JniArgumentValue((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p2).Handle);
                // InvokeAbstractVoidMethod dispatches virtually on the Java object, so whatever
                // concrete Java class stands behind this handle supplies the behaviour.
                _members.InstanceMethods.InvokeAbstractVoidMethod("saveCapturedFramesAsync.(Ljava/lang/String;Ljava/lang/Long;Ljava/lang/Long;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                // KeepAlive holds the Long wrappers until after the call, so their handles stay
                // valid during it.
                GC.KeepAlive(p1);
                GC.KeepAlive(p2);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/method[@name='startRecordingAsync' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.module.source.NativeFrameSource']]"
        [global::Android.Runtime.Register("startRecordingAsync", "(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", "GetStartRecordingAsync_Lcom_evsanix_datacapture_core_internal_module_source_NativeFrameSource_Handler")]
        public override unsafe void StartRecordingAsync(global::Com.Evsanix.Datacapture.Core.Internal.Module.Source.NativeFrameSource? p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // Passes the frame-source handle, or a Java null, and dispatches virtually like
                // SaveCapturedFramesAsync. The finally block keeps the source wrapper alive for
                // the whole call.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("startRecordingAsync.(Lcom/evsanix/datacapture/core/internal/module/source/NativeFrameSource;)V", this, __args);
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.framesave']/class[@name='NativeBufferedFrameRecordingSession']/method[@name='stopRecordingAsync' and count(parameter)=0]"
        [global::Android.Runtime.Register("stopRecordingAsync", "()V", "GetStopRecordingAsyncHandler")]
        public override unsafe void StopRecordingAsync()
        {
            // With no arguments the argument pointer is null, and nothing needs releasing or
            // keeping alive.
            _members.InstanceMethods.InvokeAbstractVoidMethod("stopRecordingAsync.()V", this, null);
        }
    }
}
