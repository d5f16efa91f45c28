/*
 * Maps the Java class NativeImageBuffer onto a managed abstract class in both directions; the
 * class exposes a width, a height and a list of ImagePlane values. Managed callers reach Java
 * through the static Create method. Java-created objects are wrapped in NativeImageBufferInvoker,
 * whose overrides call the Java methods by name and JNI signature through a JniPeerMembers table.
 * When a managed subclass implements the abstract members, Java calls arrive through the n_
 * callbacks, which the Get...Handler methods wrap into cached delegates named in each Register
 * attribute. Object and array results are converted at each crossing, and the ownership of local
 * JNI references is set explicitly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry {
    /// <summary>
    /// DoNotGenerateAcw=true means no Java callable wrapper is produced for this type; it binds to
    /// the existing Java class named in the attribute.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer", DoNotGenerateAcw=true)]
    public abstract class NativeImageBuffer : global::Java.Lang.Object {

        /// <summary>
        /// Bound to Java getHeight; the third Register argument names the static method below that
        /// supplies the callback used when a managed subclass implements this getter, and Width and
        /// Planes follow the same scheme.
        /// </summary>
        public abstract int Height {
            [global::Android.Runtime.Register ("getHeight", "()I", "GetGetHeightHandler")] get;
        }

        /// <summary>
        /// The Java getter returns java.util.ArrayList; the invoker turns that handle into a
        /// managed IList through JavaList, and n_GetPlanes converts it back for Java callers.
        /// </summary>
        public abstract global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Graphic.ImagePlane>? Planes {
            [global::Android.Runtime.Register ("getPlanes", "()Ljava/util/ArrayList;", "GetGetPlanesHandler")] get;
        }

        public abstract int Width {
            [global::Android.Runtime.Register ("getWidth", "()I", "GetGetWidthHandler")] get;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeImageBuffer']/method[@name='create' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='java.util.ArrayList&lt;com.evsanix.datacapture.core.common.graphic.ImagePlane&gt;']"
        [Register ("create", "(IILjava/util/ArrayList;)Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;", "")]
        public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer? Create (int width, int height, global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Graphic.ImagePlane>? planes)
        {
            // Converts the managed list into a local JNI reference to a Java list so it can be
            // passed as the ArrayList argument; this method owns that reference and frees it in
            // the finally block.
            var native_planes = global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Core.Common.Graphic.ImagePlane>.ToLocalJniHandle (planes);
            try {
                // Three JNI argument slots on the stack, in the order of the signature
                // (IILjava/util/ArrayList;): width, height, then the list handle; for Create(640,
                // 480, planes), slot 0 holds 640 and slot 1 holds 480.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (width);
                __args [1] = new JniArgumentValue (height);
                __args [2] = new JniArgumentValue (native_planes);
                // The lookup key is the method name, a dot, then its JNI signature; the signature
                // must match the Java declaration exactly, or the method lookup fails.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(IILjava/util/ArrayList;)Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;", __args);
                // TransferLocalRef hands the returned local reference to the managed wrapper, so
                // it is not deleted here.
                return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs even if the Java call throws, so the local reference created for planes
                // never outlives this call.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_planes);
                // Keeps the managed list reachable until after the Java call, because only its raw
                // handle was passed.
                GC.KeepAlive (planes);
            }
        }

        /// <summary>
        /// DeepCopy, GetBitmapRepresentationFromYUV and ToBitmap are abstract; Java callers reach a
        /// managed override through the callbacks registered below, and Java-created objects are
        /// served by the invoker.
        /// </summary>
        [global::Android.Runtime.Register ("deepCopy", "()Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;", "GetDeepCopyHandler")]
        public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer DeepCopy ();

        /// <summary>
        /// The Rect parameter crosses as an object reference, and the result crosses as a Java byte
        /// array ([B).
        /// </summary>
        [global::Android.Runtime.Register ("getBitmapRepresentationFromYUV", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)[B", "GetGetBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler")]
        public abstract byte[] GetBitmapRepresentationFromYUV (global::Evsanix.DataCapture.Core.Common.Geometry.Rect? p0);

        [global::Android.Runtime.Register ("toBitmap", "()[B", "GetToBitmapHandler")]
        public abstract byte[]? ToBitmap ();

        /// <summary>
        /// Hides the inherited class_ref and returns the JNI class handle for NativeImageBuffer as
        /// resolved by the member table.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

		/// <summary>
		/// Member table for the Java class; it resolves method IDs from the name-plus-signature
		/// keys used in this class, and every static and instance call here goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer", typeof (NativeImageBuffer));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType give the base Java.Lang.Object this binding's Java
        /// class handle and its managed type.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when wrapping an existing Java object; it attaches the handle with the given
        /// ownership and does not create a new Java instance.
        /// </summary>
        protected NativeImageBuffer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.common.geometry']/class[@name='NativeImageBuffer']/constructor[@name='NativeImageBuffer' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NativeImageBuffer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle here means this object is already bound to a Java instance, so no
            // second Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            // Allocates a Java instance for the runtime type passed as GetType(), so a managed
            // subclass is matched to its own registered Java type and not only to
            // NativeImageBuffer.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            // Binds the new instance to this object and takes over its local reference before
            // FinishCreateInstance runs the ()V constructor, so the peer already holds the object
            // when that constructor executes.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Cached delegate for the getHeight callback; each cb_ field is filled on first use by its
        /// Get...Handler method and reused after that.
        /// </summary>
        static Delegate? cb_getHeight;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on Height; it builds the delegate once through
        /// JNINativeWrapper.CreateDelegate and returns the cached one on later calls.
        /// </summary>
        static Delegate GetGetHeightHandler ()
        {
            if (cb_getHeight == null)
                cb_getHeight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHeight);
            return cb_getHeight;
        }

        /// <summary>
        /// Entry point when Java calls getHeight on a managed subclass; it looks up the managed
        /// peer for native__this without taking ownership of the reference and returns its Height
        /// as a JNI int.
        /// </summary>
        static int n_GetHeight (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.Height;
        }
#pragma warning restore 0169

        static Delegate? cb_getPlanes;
#pragma warning disable 0169
        static Delegate GetGetPlanesHandler ()
        {
            if (cb_getPlanes == null)
                cb_getPlanes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPlanes);
            return cb_getPlanes;
        }

        /// <summary>
        /// Returns the managed Planes list to the Java caller as a new local JNI list reference.
        /// </summary>
        static IntPtr n_GetPlanes (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JavaList<global::Evsanix.DataCapture.Core.Common.Graphic.ImagePlane>.ToLocalJniHandle (__this.Planes);
        }
#pragma warning restore 0169

        static Delegate? cb_getWidth;
#pragma warning disable 0169
        static Delegate GetGetWidthHandler ()
        {
            if (cb_getWidth == null)
                cb_getWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWidth);
            return cb_getWidth;
        }

        static int n_GetWidth (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.Width;
        }
#pragma warning restore 0169

        static Delegate? cb_deepCopy;
#pragma warning disable 0169
        static Delegate GetDeepCopyHandler ()
        {
            if (cb_deepCopy == null)
                cb_deepCopy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_DeepCopy);
            return cb_deepCopy;
        }

        static IntPtr n_DeepCopy (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Returns the managed copy to the Java caller as a local JNI reference.
            return JNIEnv.ToLocalJniHandle (__this.DeepCopy ());
        }
#pragma warning restore 0169

        static Delegate? cb_getBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_;
#pragma warning disable 0169
        static Delegate GetGetBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler ()
        {
            if (cb_getBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_ == null)
                cb_getBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_);
            return cb_getBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_;
        }

        static IntPtr n_GetBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The Rect is wrapped without taking ownership, because the reference belongs to the
            // Java caller.
            global::Evsanix.DataCapture.Core.Common.Geometry.Rect? p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Rect> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Turns the managed byte array into a new Java byte array handle for the Java caller.
            return JNIEnv.NewArray (__this.GetBitmapRepresentationFromYUV (p0));
        }
#pragma warning restore 0169

        static Delegate? cb_toBitmap;
#pragma warning disable 0169
        static Delegate GetToBitmapHandler ()
        {
            if (cb_toBitmap == null)
                cb_toBitmap = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToBitmap);
            return cb_toBitmap;
        }

        static IntPtr n_ToBitmap (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Same conversion as in the YUV callback; ToBitmap's result is declared nullable.
            return JNIEnv.NewArray (__this.ToBitmap ());
        }
#pragma warning restore 0169

    }

    /// <summary>
    /// Concrete class the runtime instantiates when a Java NativeImageBuffer reaches managed code
    /// without a managed subclass of its own; each override below forwards to the Java method of
    /// the same name.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer", DoNotGenerateAcw=true)]
    internal class NativeImageBufferInvoker : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer {

        public NativeImageBufferInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        /// <summary>
        /// Separate member table for the same Java class, keyed to the invoker type; its method IDs
        /// serve the overrides below.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer", typeof (NativeImageBufferInvoker));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        public override unsafe int Height {
            [Register ("getHeight", "()I", "GetGetHeightHandler")] get {
                const string __id = "getHeight.()I";
                // InvokeAbstractInt32Method dispatches virtually on the Java object, so the Java
                // implementation of getHeight runs, and its int is returned unchanged.
                var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
                return __rm;
            }
        }

        public override unsafe global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Core.Common.Graphic.ImagePlane>? Planes {
            [Register ("getPlanes", "()Ljava/util/ArrayList;", "GetGetPlanesHandler")] get {
                const string __id = "getPlanes.()Ljava/util/ArrayList;";
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
                // Wraps the returned ArrayList reference as a managed IList and takes ownership of
                // the local reference.
                return global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Core.Common.Graphic.ImagePlane>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public override unsafe int Width {
            [Register ("getWidth", "()I", "GetGetWidthHandler")] get {
                const string __id = "getWidth.()I";
                var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
                return __rm;
            }
        }

        [Register ("deepCopy", "()Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;", "GetDeepCopyHandler")]
        public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer DeepCopy ()
        {
            const string __id = "deepCopy.()Lcom/evsanix/datacapture/core/internal/sdk/common/geometry/NativeImageBuffer;";
            var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
            // Takes ownership of the returned local reference and returns the managed peer for the
            // copied object.
            return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Geometry.NativeImageBuffer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        }

        [Register ("getBitmapRepresentationFromYUV", "(Lcom/evsanix/datacapture/core/common/geometry/Rect;)[B", "GetGetBitmapRepresentationFromYUV_Lcom_evsanix_datacapture_core_common_geometry_Rect_Handler")]
        public override unsafe byte[] GetBitmapRepresentationFromYUV (global::Evsanix.DataCapture.Core.Common.Geometry.Rect? p0)
        {
            const string __id = "getBitmapRepresentationFromYUV.(Lcom/evsanix/datacapture/core/common/geometry/Rect;)[B";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null Rect is passed as a null JNI reference; otherwise the wrapper's handle is
                // passed as it is.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
                // Turns the returned Java byte[] handle into a managed byte[] of element type byte
                // and takes ownership of the local reference.
                return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
            } finally {
                // Keeps the Rect wrapper reachable until the Java call returns, because only its
                // raw handle was passed.
                GC.KeepAlive (p0);
            }
        }

        [Register ("toBitmap", "()[B", "GetToBitmapHandler")]
        public override unsafe byte[]? ToBitmap ()
        {
            const string __id = "toBitmap.()[B";
            var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
            // Same conversion as GetBitmapRepresentationFromYUV, with the result declared
            // nullable.
            return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
        }

    }
}
