/*
 * Wraps a Java class so managed code can create it and call its methods through JNI. Every call
 * goes through the static _members table, which looks up Java methods by name and signature
 * string. The constructor creates the Java object from two Camera wrappers: the Java instance is
 * started, its handle is attached to this wrapper, and then construction is finished, in that
 * order. The no-argument methods return a Bitmap wrapper that takes over the returned Java
 * reference. The one-argument methods pass a Bitmap handle, or a Java null for a null Bitmap, and
 * return nothing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Graphics;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Control.Camera
{
    /// <summary>
    /// DoNotGenerateAcw = true means no Android callable wrapper is produced for this type, so the
    /// named Java class must already exist in the app for lookups to succeed.
    /// </summary>
    [Register("com/evsanix/datacapture/core/internal/module/ui/control/camera/CameraControlIconsHandler", DoNotGenerateAcw = true)]
    public sealed class CameraControlIconsHandler : global::Java.Lang.Object
    {
        /// <summary>
        /// Gives the JNI class handle held by the shared _members table, the same value
        /// ThresholdClass returns.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java instance that already exists; transfer decides whether this wrapper takes
        /// ownership of javaReference or only borrows it.
        /// </summary>
        internal CameraControlIconsHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lcom/evsanix/datacapture/core/source/Camera;Lcom/evsanix/datacapture/core/source/Camera;)V", "")]
        public unsafe CameraControlIconsHandler(global::Evsanix.DataCapture.Core.Source.Camera p0, global::Evsanix.DataCapture.Core.Source.Camera p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists, so creating a second one
            // here would orphan it.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // Argument slots must follow the order of the constructor signature: first camera,
                // then second camera.
                var __a = stackalloc JniArgumentValue[2];
                // A null Camera is sent as IntPtr.Zero, which Java receives as null.
                __a[0] = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                __a[1] = new JniArgumentValue(((global::Java.Lang.Object) p1)?.Handle ?? IntPtr.Zero);
                var __o = _members.InstanceMethods.StartCreateInstance("(Lcom/evsanix/datacapture/core/source/Camera;Lcom/evsanix/datacapture/core/source/Camera;)V", ((object) this).GetType(), __a);
                // The handle is attached between the two calls so the wrapper is bound before
                // construction finishes; TransferLocalRef makes the wrapper take over the local
                // reference from StartCreateInstance.
                SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Lcom/evsanix/datacapture/core/source/Camera;Lcom/evsanix/datacapture/core/source/Camera;)V", this, __a);
            }
            finally
            {
                // Keeps both Camera wrappers reachable until the native call has returned, so
                // their raw handles copied into __a stay valid while Java uses them.
                global::System.GC.KeepAlive(p0);
                global::System.GC.KeepAlive(p1);
            }
        }

        [Register("a", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap A()
        {
            // The call is nonvirtual, so Java method a on this class runs even if a subclass
            // overrides it; GetObject takes ownership of the returned local reference and gives
            // null when Java returns null.
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("a.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("a", "(Landroid/graphics/Bitmap;)V", "")]
        public unsafe void A(Android.Graphics.Bitmap p0)
        {
            try
            {
                var __a = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                // __a is a single argument on the stack, so its address serves as a one-element
                // argument array.
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("a.(Landroid/graphics/Bitmap;)V", this, &__a);
            }
            finally
            {
                // Without this, p0 could be collected mid-call and the handle passed to Java could
                // be released.
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Overload of Java method a taking a Camera and a boolean and returning a Bitmap.
        /// </summary>
        [Register("a", "(Lcom/evsanix/datacapture/core/source/Camera;Z)Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap A(global::Evsanix.DataCapture.Core.Source.Camera p0, bool p1)
        {
            try
            {
                var __a = stackalloc JniArgumentValue[2];
                __a[0] = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                // The bool is passed by value as a JNI boolean, so only p0 needs the KeepAlive
                // below.
                __a[1] = new JniArgumentValue(p1);
                var __r = _members.InstanceMethods.InvokeNonvirtualObjectMethod("a.(Lcom/evsanix/datacapture/core/source/Camera;Z)Landroid/graphics/Bitmap;", this, __a);
                return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(__r.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// B, C and D repeat the getter and setter pattern of A against Java methods b, c and d.
        /// </summary>
        [Register("b", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap B()
        {
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("b.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("b", "(Landroid/graphics/Bitmap;)V", "")]
        public unsafe void B(Android.Graphics.Bitmap p0)
        {
            try
            {
                var __a = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("b.(Landroid/graphics/Bitmap;)V", this, &__a);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        [Register("c", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap C()
        {
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("c.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("c", "(Landroid/graphics/Bitmap;)V", "")]
        public unsafe void C(Android.Graphics.Bitmap p0)
        {
            try
            {
                var __a = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("c.(Landroid/graphics/Bitmap;)V", this, &__a);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        [Register("d", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap D()
        {
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("d.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("d", "(Landroid/graphics/Bitmap;)V", "")]
        public unsafe void D(Android.Graphics.Bitmap p0)
        {
            try
            {
                var __a = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("d.(Landroid/graphics/Bitmap;)V", this, &__a);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// E through H have only the no-argument Bitmap form.
        /// </summary>
        [Register("e", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap E()
        {
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("e.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("f", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap F()
        {
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("f.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("g", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap G()
        {
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("g.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("h", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap H()
        {
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("h.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Built once when the type is initialised; the JNI class path string must match the Java
        /// class exactly, and every method signature string above is looked up against it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/control/camera/CameraControlIconsHandler", typeof(CameraControlIconsHandler));
    }
}
