/*
 * Wraps a Java localizer object so that managed code can create and call it through JNI. A single
 * static member table, keyed by the Java class name, supplies the class handle, the managed type
 * and the method lookups for every member. The Context constructor creates the Java object and
 * attaches its handle to this wrapper. GetLocalizedString turns its two string arguments into JNI
 * references, calls the Java method, converts the Java string it returns and then frees the
 * argument references.
 */
namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Localization
{
    /// <summary>
    /// <para>A <c>Localizer</c> implementation that relies on the Android Localization mechanism.</para>
    /// </summary>
    /// <java-name>
    /// com/evsanix/datacapture/core/internal/sdk/localization/AndroidLocalizer
    /// </java-name>
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/internal/sdk/localization/AndroidLocalizer", DoNotGenerateAcw = true)]
    public sealed class AndroidLocalizer : global::Com.Evsanix.Internal.Sdk.Bar.Localizer
    {
        /// <summary>
        /// Reads the same handle as ThresholdClass, so both always refer to the one registered Java
        /// class.
        /// </summary>
        internal new static nint class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// This and ThresholdType both come from _members, which keeps the class handle and the
        /// managed type tied to the same Java class name.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override nint ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer decides whether this wrapper takes ownership
        /// of that handle.
        /// </summary>
        internal AndroidLocalizer(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe AndroidLocalizer(global::Android.Content.Context? context) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the Java object already exists, so the constructor returns
            // without creating a second one.
            if (((global::Java.Interop.IJavaPeerable)this).Handle != global::System.IntPtr.Zero)
                return;

            try
            {
                const string __id = "(Landroid/content/Context;)V";
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                // A null context is passed to Java as a null reference.
                __args[0] = new global::Java.Interop.JniArgumentValue((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), __args);
                // The new local reference is attached before FinishCreateInstance, so the managed
                // peer is already bound to the Java object when construction completes.
                SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                // Keeps context from being collected while the JNI call still uses its raw handle.
                global::System.GC.KeepAlive(context);
            }
        }

        /// <summary>
        /// One shared table per class; every handle, type and method lookup in this class goes
        /// through it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/evsanix/datacapture/core/internal/sdk/localization/AndroidLocalizer", typeof(AndroidLocalizer));

        [global::Android.Runtime.Register("getLocalizedString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public override unsafe string GetLocalizedString(string key, string? defaultLocalizer)
        {
            global::System.IntPtr native_key = global::Android.Runtime.JNIEnv.NewString(key);

            global::System.IntPtr native_defaultLocalizer = global::Android.Runtime.JNIEnv.NewString(defaultLocalizer);

            try
            {
                // The JNI signature takes two String arguments and returns a String.
                const string __id = "getLocalizedString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
                __args[0] = new global::Java.Interop.JniArgumentValue(native_key);
                __args[1] = new global::Java.Interop.JniArgumentValue(native_defaultLocalizer);
                // Invoked as an abstract method, so the call dispatches virtually on the Java
                // object.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                // TransferLocalRef releases the returned reference after conversion; the ! only
                // silences the nullable warning, so a null result from Java is not checked here.
                return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
                // The local references are deleted in finally, so they are freed even if the Java
                // call throws.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_key);
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_defaultLocalizer);
            }
        }
    }
}
