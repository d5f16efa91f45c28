/*
 * Exposes two Java abstract classes, a camera frame and a pool that takes frames back, as managed
 * types, so managed code can call the Java methods and Java can call managed overrides. For each
 * abstract Java method, a Get*Handler lazily builds a delegate around an n_* callback, and the
 * Register attribute on the abstract member names that handler. The n_* callback resolves the
 * managed peer from the JNI handle and calls the override. The Invoker subclasses forward those
 * same members to the Java methods, so a Java object seen through an abstract type can still be
 * called. The static factories copy managed byte arrays into Java arrays, call Java static
 * methods, copy the arrays back, and keep every argument alive until the call has returned.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
    /// <summary>
    /// Mirrors the Java class named in the attribute. DoNotGenerateAcw means no Java wrapper class
    /// is produced for this managed type, so the Java class must already exist in the app. Managed
    /// subclasses implement the four abstract members, and Java reaches them through the n_*
    /// callbacks below.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", DoNotGenerateAcw=true)]
    public abstract class NativeCameraFrameData : global::Java.Lang.Object {
        /// <summary>
        /// Cached delegate for asFrameData. It stays null until the first GetAsFrameDataHandler
        /// call. There is no lock, so two racing threads would each build an equivalent delegate
        /// and the last write would win.
        /// </summary>
        static global::System.Delegate? cb_asFrameData;
#pragma warning disable 0169
        /// <summary>
        /// Named by the Register attribute on AsFrameData, so the runtime calls this when it binds
        /// the Java method to managed code. The _JniMarshal_PP_L cast fixes the shape as (env,
        /// this) returning an object handle.
        /// </summary>
        static Delegate GetAsFrameDataHandler ()
        {
            if (cb_asFrameData == null)
                cb_asFrameData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsFrameData);
            return cb_asFrameData;
        }

        /// <summary>
        /// Entry point from Java into a managed AsFrameData override. The receiver is resolved with
        /// DoNotTransfer because the JNI reference belongs to the calling Java frame and must not
        /// be freed here.
        /// </summary>
        static IntPtr n_AsFrameData (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The managed result is turned into a fresh local JNI reference, which the Java caller
            // receives as the method's return value.
            return JNIEnv.ToLocalJniHandle (__this.AsFrameData ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='asFrameData' and count(parameter)=0]"
        [Register ("asFrameData", "()Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;", "GetAsFrameDataHandler")]
        public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData? AsFrameData ();

        /// <summary>
        /// Cached delegate for release, filled lazily by GetReleaseHandler in the same way as
        /// cb_asFrameData.
        /// </summary>
        static global::System.Delegate? cb_release;
#pragma warning disable 0169
        /// <summary>
        /// The _JniMarshal_PP_V cast matches release's JNI signature "()V": only env and this, and
        /// nothing returned.
        /// </summary>
        static Delegate GetReleaseHandler ()
        {
            if (cb_release == null)
                cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
            return cb_release;
        }

        /// <summary>
        /// Java-to-managed path for release. It resolves the peer without taking ownership of the
        /// reference, then runs the managed override.
        /// </summary>
        static void n_Release (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Release ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='release' and count(parameter)=0]"
        [Register ("release", "()V", "GetReleaseHandler")]
        public abstract void Release ();

        /// <summary>
        /// Cached delegate for retain, filled lazily by GetRetainHandler.
        /// </summary>
        static global::System.Delegate? cb_retain;
#pragma warning disable 0169
        /// <summary>
        /// Same void, argument-free shape as the release handler, because retain also has the
        /// signature "()V".
        /// </summary>
        static Delegate GetRetainHandler ()
        {
            if (cb_retain == null)
                cb_retain = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Retain);
            return cb_retain;
        }

        /// <summary>
        /// Java-to-managed path for retain. Like n_Release, it borrows the receiver reference
        /// rather than owning it.
        /// </summary>
        static void n_Retain (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Retain ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='retain' and count(parameter)=0]"
        [Register ("retain", "()V", "GetRetainHandler")]
        public abstract void Retain ();

        /// <summary>
        /// Cached delegate for takeBuffer, filled lazily by GetTakeBufferHandler.
        /// </summary>
        static global::System.Delegate? cb_takeBuffer;
#pragma warning disable 0169
        /// <summary>
        /// Returns a delegate of the object-returning shape, because takeBuffer's JNI signature
        /// "()[B" returns a Java byte array.
        /// </summary>
        static Delegate GetTakeBufferHandler ()
        {
            if (cb_takeBuffer == null)
                cb_takeBuffer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TakeBuffer);
            return cb_takeBuffer;
        }

        /// <summary>
        /// Java-to-managed path for takeBuffer. The managed override returns a .NET byte[], which
        /// must become a Java array before it can cross back.
        /// </summary>
        static IntPtr n_TakeBuffer (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var __ret = __this.TakeBuffer ();
            // NewArray copies the managed bytes into a new Java byte[] and returns a local
            // reference to it. Writes Java later makes to that array do not reach the managed
            // array.
            return JNIEnv.NewArray (__ret);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='takeBuffer' and count(parameter)=0]"
        [Register ("takeBuffer", "()[B", "GetTakeBufferHandler")]
        public abstract byte[] TakeBuffer ();

        /// <summary>
        /// JNI class handle of the Java type, taken from _members. The new modifier hides the
        /// member of the same name on Java.Lang.Object.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Java.Lang.Object compares this class and ThresholdType against the runtime type to
        /// choose between virtual and non-virtual calls into Java.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.           PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Per-type table through which every class, constructor and method lookup in this class
        /// goes. It is tied to the Java class name above and to this managed type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", typeof (NativeCameraFrameData));

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Wraps an existing Java object. transfer tells the base class whether this wrapper takes
        /// over the JNI reference or only borrows it.
        /// </summary>
        protected NativeCameraFrameData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/constructor[@name='NativeCameraFrameData' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NativeCameraFrameData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is non-zero only when a Java instance is already attached to this object.
            // Going on would create a second Java object and overwrite the first handle.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Passing GetType() lets a managed subclass construct its own mapped Java type
                // rather than the abstract class, which Java cannot instantiate.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // The handle is set before the Java constructor runs, so any callback made during
                // construction already finds this managed peer.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java no-argument constructor on the object allocated above. It must
                // come after SetHandle and must not be skipped, or the Java object stays
                // unconstructed.
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }
        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='create' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameDataPool'] and parameter[5][@type='int'] and parameter[6][@type='com.evsanix.datacapture.core.internal.module.common.geometry.NativeAxis'] and parameter[7][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraCaptureParameters']]"
        [Register ("create", "(II[BLcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool;ILcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraCaptureParameters;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;", "")]
        public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData? Create (int width, int height, byte[] buffer, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameDataPool? pool, int orientation, global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis? mirrorAxis, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraCaptureParameters? captureParameters)
        {
            // Copies buffer into a new Java byte[] local reference, which the finally block frees.
            // Java gets a copy, not the managed array itself.
            IntPtr native_buffer = JNIEnv.NewArray (buffer);
            try {
                // Seven argument slots in the exact order of the Java parameters: width and height
                // go in slots 0 and 1, and the Java buffer in slot 2. Any null object argument is
                // passed as IntPtr.Zero, which Java sees as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue [7];
                __args [0] = new JniArgumentValue (width);
                __args [1] = new JniArgumentValue (height);
                __args [2] = new JniArgumentValue (native_buffer);
                __args [3] = new JniArgumentValue (pool == null ? IntPtr.Zero : pool.Handle);
                __args [4] = new JniArgumentValue (orientation);
                __args [5] = new JniArgumentValue (mirrorAxis == null ? IntPtr.Zero : mirrorAxis.Handle);
                __args [6] = new JniArgumentValue (captureParameters == null ? IntPtr.Zero : captureParameters.Handle);
                // The lookup key is the method name, a dot and the full JNI signature. It must
                // match the Java declaration exactly, or the method lookup fails at run time.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(II[BLcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool;ILcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraCaptureParameters;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;", __args);
                // Takes ownership of the returned local reference. Because the class is abstract,
                // a Java result with no managed subclass is wrapped in
                // NativeCameraFrameDataInvoker.
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // After the call, whatever Java wrote into its array is copied back into buffer,
                // so the caller sees those changes. The local reference is then deleted.
                if (buffer != null) {
                    JNIEnv.CopyArray (native_buffer, buffer);
                    JNIEnv.DeleteLocalRef (native_buffer);
                }
                // Keeps the managed wrappers reachable until this point, so the collector cannot
                // finalize them and release their Java handles while Java is still using them.
                global::System.GC.KeepAlive (buffer);
                global::System.GC.KeepAlive (pool);
                global::System.GC.KeepAlive (mirrorAxis);
                global::System.GC.KeepAlive (captureParameters);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='createNv21FrameData' and count(parameter)=13 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='java.nio.ByteBuffer'] and parameter[5][@type='java.nio.ByteBuffer'] and parameter[6][@type='java.nio.ByteBuffer'] and parameter[7][@type='int'] and parameter[8][@type='int'] and parameter[9][@type='int'] and parameter[10][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameDataPool'] and parameter[11][@type='int'] and parameter[12][@type='com.evsanix.datacapture.core.internal.module.common.geometry.NativeAxis'] and parameter[13][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraCaptureParameters']]"
        [Register ("createNv21FrameData", "(II[BLjava/nio/ByteBuffer;Ljava/nio/ByteBuffer;Ljava/nio/ByteBuffer;IIILcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool;ILcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraCaptureParameters;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;", "")]
        public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData? CreateNv21FrameData (int width, int height, byte[] byteArray, global::Java.Nio.ByteBuffer yBuffer, global::Java.Nio.ByteBuffer uBuffer, global::Java.Nio.ByteBuffer vBuffer, int uvPixelStride, int yRowStride, int uvRowStride, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameDataPool? pool, int orientation, global::Com.Evsanix.Datacapture.Core.Internal.Module.Common.Geometry.NativeAxis? mirrorAxis, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraCaptureParameters? captureParameters)
        {
            // Only the byte array is copied into a new Java array. The three ByteBuffers go across
            // as object handles, so Java works on the same buffer objects.
            IntPtr native_byteArray = JNIEnv.NewArray (byteArray);
            try {
                // Thirteen slots in Java parameter order. The strides sit in slots 6 to 8 as
                // uvPixelStride, yRowStride, uvRowStride. If two of them were swapped, the call
                // would still succeed but the planes would be read with the wrong strides.
                JniArgumentValue* __args = stackalloc JniArgumentValue [13];
                __args [0] = new JniArgumentValue (width);
                __args [1] = new JniArgumentValue (height);
                __args [2] = new JniArgumentValue (native_byteArray);
                // The Y, U and V planes are passed by handle with no null check beyond mapping
                // null to IntPtr.Zero, even though the parameters are declared non-nullable.
                __args [3] = new JniArgumentValue (yBuffer == null ? IntPtr.Zero : yBuffer.Handle);
                __args [4] = new JniArgumentValue (uBuffer == null ? IntPtr.Zero : uBuffer.Handle);
                __args [5] = new JniArgumentValue (vBuffer == null ? IntPtr.Zero : vBuffer.Handle);
                __args [6] = new JniArgumentValue (uvPixelStride);
                __args [7] = new JniArgumentValue (yRowStride);
                __args [8] = new JniArgumentValue (uvRowStride);
                __args [9] = new JniArgumentValue (pool == null ? IntPtr.Zero : pool.Handle);
                __args [10] = new JniArgumentValue (orientation);
                __args [11] = new JniArgumentValue (mirrorAxis == null ? IntPtr.Zero : mirrorAxis.Handle);
                __args [12] = new JniArgumentValue (captureParameters == null ? IntPtr.Zero : captureParameters.Handle);
                // Static call keyed by name plus signature. The signature string must list the
                // thirteen parameter types in the same order as the slots filled above.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("createNv21FrameData.(II[BLjava/nio/ByteBuffer;Ljava/nio/ByteBuffer;Ljava/nio/ByteBuffer;IIILcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool;ILcom/evsanix/datacapture/core/internal/module/common/geometry/NativeAxis;Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraCaptureParameters;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Copies Java's changes to the array back into byteArray, then frees the local
                // reference. This runs whether the call returned normally or threw.
                if (byteArray != null) {
                    JNIEnv.CopyArray (native_byteArray, byteArray);
                    JNIEnv.DeleteLocalRef (native_byteArray);
                }
                // Holds every object argument alive until the Java call has finished, for the same
                // handle-lifetime reason as in Create.
                global::System.GC.KeepAlive (byteArray);
                global::System.GC.KeepAlive (yBuffer);
                global::System.GC.KeepAlive (uBuffer);
                global::System.GC.KeepAlive (vBuffer);
                global::System.GC.KeepAlive (pool);
                global::System.GC.KeepAlive (mirrorAxis);
                global::System.GC.KeepAlive (captureParameters);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='getByteBuffer' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.data.NativeFrameData']]"
        [Register ("getByteBuffer", "(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)[B", "")]
        public static unsafe byte[] GetByteBuffer (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData? frameData)
        {
            // Hands a frame's handle to the Java static getByteBuffer. There is no array to copy
            // back, so only frameData needs to be kept alive.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (frameData == null ? IntPtr.Zero : frameData.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("getByteBuffer.(Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;)[B", __args);
                // GetArray copies the returned Java byte[] into a new managed array and, with
                // TransferLocalRef, frees the local reference afterwards.
                return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
            } finally {
                global::System.GC.KeepAlive (frameData);
            }
        }

    }

    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", DoNotGenerateAcw=true)]
    internal class NativeCameraFrameDataInvoker : NativeCameraFrameData {

        /// <summary>
        /// Always wraps an existing Java object. There is no path here that creates a new Java
        /// instance.
        /// </summary>
        public NativeCameraFrameDataInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// Separate table whose managed peer type is the invoker, so the ThresholdType below
        /// reports the invoker rather than the abstract base.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData", typeof (NativeCameraFrameDataInvoker));

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Java.Lang.Object uses this to decide whether a call should dispatch virtually into Java.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='asFrameData' and count(parameter)=0]"
        [global::Android.Runtime.Register ("asFrameData", "()Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;", "GetAsFrameDataHandler")]
        public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData AsFrameData ()
        {
            // The key pairs the method name with its JNI signature, and must match the Java
            // declaration.
            const string __id = "asFrameData.()Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;";
            // InvokeAbstractObjectMethod dispatches virtually, so the Java object's own override
            // of asFrameData runs.
            var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
            // Takes ownership of the returned local reference and wraps it as a NativeFrameData.
            return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='release' and count(parameter)=0]"
        [global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler")]
        public override unsafe void Release ()
        {
            const string __id = "release.()V";
            // Virtual void call into Java's release. There are no arguments, so null is passed for
            // the argument pointer.
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='retain' and count(parameter)=0]"
        [global::Android.Runtime.Register ("retain", "()V", "GetRetainHandler")]
        public override unsafe void Retain ()
        {
            const string __id = "retain.()V";
            // Virtual void call into Java's retain, the counterpart of Release above.
            _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameData']/method[@name='takeBuffer' and count(parameter)=0]"
        [global::Android.Runtime.Register ("takeBuffer", "()[B", "GetTakeBufferHandler")]
        public override unsafe byte[] TakeBuffer ()
        {
            const string __id = "takeBuffer.()[B";
            // Calls Java's takeBuffer virtually and gets a local reference to a Java byte[].
            var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
            // Copies the Java bytes into a new managed array and frees the local reference, so
            // later Java writes are not seen here.
            return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
        }

    }

    /// <summary>
    /// Mirrors the Java pool class, whose single abstract method takes a frame back. A managed
    /// subclass overrides ReturnToPool, and Java reaches it through n_ReturnToPool.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", DoNotGenerateAcw=true)]
    public abstract class NativeCameraFrameDataPool : global::Java.Lang.Object {
        /// <summary>
        /// Cached delegate for returnToPool, filled lazily by the handler below. As with the frame
        /// callbacks, there is no lock.
        /// </summary>
        static global::System.Delegate? cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
#pragma warning disable 0169
        /// <summary>
        /// The _JniMarshal_PPL_V cast matches a method that takes one object argument and returns
        /// nothing.
        /// </summary>
        static Delegate GetReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler ()
        {
            if (cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ == null)
                cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_);
            return cb_returnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_;
        }

        /// <summary>
        /// Java-to-managed path for returnToPool. Both the pool and the frame are resolved with
        /// DoNotTransfer, because both references belong to the Java caller.
        /// </summary>
        static void n_ReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameDataPool __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameDataPool> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The frame is resolved to its managed peer, or to a NativeCameraFrameDataInvoker when
            // it has none, before it is handed to the override.
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData? p0 = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.ReturnToPool (p0!);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']/method[@name='returnToPool' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameData']]"
        [Register ("returnToPool", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V", "GetReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler")]
        public abstract void ReturnToPool (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData p0);

        /// <summary>
        /// JNI class handle for the pool type, hiding the base class member of the same name.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Threshold class and type used by Java.Lang.Object for dispatch decisions, both taken
        /// from the pool's _members.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.           PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Lookup table for the pool's Java class. It is separate from the frame class's table even
        /// though both classes live in the same package.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", typeof (NativeCameraFrameDataPool));

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Wraps an existing Java pool object, with ownership of the reference given by transfer.
        /// </summary>
        protected NativeCameraFrameDataPool (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']/constructor[@name='NativeCameraFrameDataPool' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NativeCameraFrameDataPool () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java instance is already attached, so only one Java object
            // backs this wrapper.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Uses the runtime type, so a managed subclass gets its own Java counterpart
                // instead of the abstract pool class.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // Sets the handle before the Java constructor runs, in the same order as in
                // NativeCameraFrameData.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

    }

    /// <summary>
    /// Invoker for pool objects that come from Java with no managed subclass. It forwards
    /// ReturnToPool to Java.
    /// </summary>
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", DoNotGenerateAcw=true)]
    internal class NativeCameraFrameDataPoolInvoker : NativeCameraFrameDataPool {

        public NativeCameraFrameDataPoolInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// The invoker's own lookup table, so its ManagedPeerType is the invoker type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameDataPool", typeof (NativeCameraFrameDataPoolInvoker));

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeCameraFrameDataPool']/method[@name='returnToPool' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeCameraFrameData']]"
        [global::Android.Runtime.Register ("returnToPool", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V", "GetReturnToPool_Lcom_evsanix_datacapture_core_internal_sdk_source_NativeCameraFrameData_Handler")]
        public override unsafe void ReturnToPool (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeCameraFrameData p0)
        {
            // The key must match Java's returnToPool signature, which takes one
            // NativeCameraFrameData.
            const string __id = "returnToPool.(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeCameraFrameData;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null frame becomes IntPtr.Zero. Otherwise the frame's handle is passed, so
                // Java receives the same Java object rather than a copy.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Keeps the frame wrapper alive until the Java call returns, so its handle is
                // still valid while Java uses it.
                global::System.GC.KeepAlive (p0);
            }
        }

    }
}
