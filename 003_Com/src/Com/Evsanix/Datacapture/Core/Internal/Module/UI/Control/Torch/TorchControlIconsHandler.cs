/*
 * Wraps a Java class so managed code can create it and call its methods through JNI. Every call
 * resolves through the static _members table by method name and signature string. Either
 * constructor, one with no arguments and one taking an int, starts the Java instance, attaches its
 * handle to this wrapper, and then finishes construction, in that order. The no-argument methods
 * return a Bitmap wrapper that owns the returned Java reference. The one-argument methods pass a
 * Bitmap handle, or Java null for a null Bitmap.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Graphics;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.Source;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Control.Torch
{
    /// <summary>
    /// DoNotGenerateAcw = true means no Android callable wrapper is produced, so the named Java
    /// class has to exist already.
    /// </summary>
    [Register("com/evsanix/datacapture/core/internal/module/ui/control/torch/TorchControlIconsHandler", DoNotGenerateAcw = true)]
    public sealed class TorchControlIconsHandler : global::Java.Lang.Object
    {
        /// <summary>
        /// Gives the JNI class handle from _members, identical to ThresholdClass.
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
        /// Wraps an existing Java instance; transfer says whether the wrapper owns or only borrows
        /// javaReference.
        /// </summary>
        internal TorchControlIconsHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe TorchControlIconsHandler() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means a Java object is attached, so a second one must
            // not be created.
            if (Handle != IntPtr.Zero)
                return;

            // No arguments are needed, so null is passed for the argument pointer in both create
            // calls.
            var __o = _members.InstanceMethods.StartCreateInstance("()V", ((object) this).GetType(), null);
            // SetHandle must run before FinishCreateInstance so the wrapper is bound when
            // construction completes; it takes over the local reference.
            SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        [Register(".ctor", "(I)V", "")]
        public unsafe TorchControlIconsHandler(int p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // The int goes by value as a JNI int, so this constructor needs no KeepAlive.
            var __a = new JniArgumentValue(p0);
            var __o = _members.InstanceMethods.StartCreateInstance("(I)V", ((object) this).GetType(), &__a);
            SetHandle(__o.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(I)V", this, &__a);
        }

        [Register("a", "()Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap A()
        {
            // Nonvirtual call to Java method a; GetObject takes ownership of the returned
            // reference and yields null for a Java null.
            return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("a.()Landroid/graphics/Bitmap;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("a", "(Landroid/graphics/Bitmap;)V", "")]
        public unsafe void A(Android.Graphics.Bitmap p0)
        {
            try
            {
                // A null Bitmap becomes IntPtr.Zero, which Java sees as null.
                var __a = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("a.(Landroid/graphics/Bitmap;)V", this, &__a);
            }
            finally
            {
                // Keeps p0 alive until Java has returned, so its handle stays valid during the
                // call.
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Overload of Java method a taking a TorchState and a boolean and returning a Bitmap.
        /// </summary>
        [Register("a", "(Lcom/evsanix/datacapture/core/source/TorchState;Z)Landroid/graphics/Bitmap;", "")]
        public unsafe Android.Graphics.Bitmap A(global::Evsanix.DataCapture.Core.Source.TorchState p0, bool p1)
        {
            try
            {
                var __a = stackalloc JniArgumentValue[2];
                // A null TorchState is passed as a Java null; the bool follows in the second slot,
                // matching the signature order.
                __a[0] = new JniArgumentValue(((global::Java.Lang.Object) p0)?.Handle ?? IntPtr.Zero);
                __a[1] = new JniArgumentValue(p1);
                var __r = _members.InstanceMethods.InvokeNonvirtualObjectMethod("a.(Lcom/evsanix/datacapture/core/source/TorchState;Z)Landroid/graphics/Bitmap;", this, __a);
                return Java.Lang.Object.GetObject<Android.Graphics.Bitmap>(__r.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Only the object argument needs KeepAlive; the bool was copied by value.
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// B, C and D follow the same getter and setter pair as A, calling Java methods b, c and d.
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
        /// E through H only have the no-argument Bitmap form.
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
        /// Created once per type; the class path must match the Java class exactly, since every
        /// signature string above is looked up against it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/evsanix/datacapture/core/internal/module/ui/control/torch/TorchControlIconsHandler", typeof(TorchControlIconsHandler));
    }
}
