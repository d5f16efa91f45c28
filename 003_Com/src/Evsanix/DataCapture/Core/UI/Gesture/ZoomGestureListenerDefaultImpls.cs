/*
 * Exposes the static Java helper class ZoomGestureListener$DefaultImpls to C#, so the Java default
 * bodies of onZoomInGesture and onZoomOutGesture can be run for a given listener and gesture. Both
 * methods follow one path: they map each managed argument to its JNI handle, call the static Java
 * method through the shared _members table, and keep the managed arguments alive until the call
 * returns. The table, built from the JNI class name, also supplies class_ref and ThresholdClass.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture
{
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/gesture/ZoomGestureListener$DefaultImpls", DoNotGenerateAcw=true)]
    public sealed class ZoomGestureListenerDefaultImpls : global::Java.Lang.Object
    {

        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        internal ZoomGestureListenerDefaultImpls (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Static and read-only, created when the type is first used. Both static methods resolve
        /// their Java method IDs through it using their __id keys.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/ZoomGestureListener$DefaultImpls", typeof (ZoomGestureListenerDefaultImpls));

        [Register ("onZoomInGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
        public static unsafe void OnZoomInGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener _this, global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture zoomGesture)
        {
            // The key is the Java method name, a dot and the JNI signature. The signature lists
            // the listener first, so the listener travels as argument 0 and the gesture as
            // argument 1.
            const string __id = "onZoomInGesture.(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null listener or gesture is sent as IntPtr.Zero, which Java sees as null. Any
                // other value must be a Java.Lang.Object or the cast throws.
                __args [0] = new JniArgumentValue (((object) _this) == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
                __args [1] = new JniArgumentValue (((object) zoomGesture) == null ? IntPtr.Zero : ((global::Java.Lang.Object) zoomGesture).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Keeps both wrappers reachable until the Java call finishes, because the argument
                // block holds only their raw handles. The finally also covers a call that throws.
                global::System.GC.KeepAlive (_this);
                global::System.GC.KeepAlive (zoomGesture);
            }
        }

        [Register ("onZoomOutGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V", "")]
        public static unsafe void OnZoomOutGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGestureListener _this, global::Evsanix.DataCapture.Core.UI.Gesture.IZoomGesture zoomGesture)
        {
            // Same layout as onZoomInGesture with only the method name changed. The two keys must
            // stay distinct, or both wrappers would call the same Java method.
            const string __id = "onZoomOutGesture.(Lcom/evsanix/datacapture/core/ui/gesture/ZoomGestureListener;Lcom/evsanix/datacapture/core/ui/gesture/ZoomGesture;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (((object) _this) == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
                __args [1] = new JniArgumentValue (((object) zoomGesture) == null ? IntPtr.Zero : ((global::Java.Lang.Object) zoomGesture).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                global::System.GC.KeepAlive (_this);
                global::System.GC.KeepAlive (zoomGesture);
            }
        }

    }
}
