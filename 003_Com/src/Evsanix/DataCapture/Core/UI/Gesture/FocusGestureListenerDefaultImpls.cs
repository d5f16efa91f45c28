/*
 * Exposes the static Java helper class FocusGestureListener$DefaultImpls to C#, so the Java
 * default behaviour of onFocusGesture can be run for any listener. The static _members table is
 * keyed by the JNI class name. It supplies the class handle behind class_ref and ThresholdClass,
 * and it looks up static methods by name and signature. OnFocusGesture turns its managed arguments
 * into raw JNI handles, calls the Java static method through that table, and keeps the managed
 * wrappers reachable until the call returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Evsanix.DataCapture.Core.Common.Geometry;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture
{
    [global::Android.Runtime.Register("com/evsanix/datacapture/core/ui/gesture/FocusGestureListener$DefaultImpls", DoNotGenerateAcw=true)]
    public sealed class FocusGestureListenerDefaultImpls : global::Java.Lang.Object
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

        internal FocusGestureListenerDefaultImpls (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Created when the type is first used, and class_ref, ThresholdClass and OnFocusGesture
        /// all depend on it. The JNI class name string must match the Java class exactly or every
        /// lookup through it fails.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/ui/gesture/FocusGestureListener$DefaultImpls", typeof (FocusGestureListenerDefaultImpls));

        [Register ("onFocusGesture", "(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;Lcom/evsanix/datacapture/core/ui/gesture/FocusGesture;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V", "")]
        public static unsafe void OnFocusGesture (global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGestureListener _this, global::Evsanix.DataCapture.Core.UI.Gesture.IFocusGesture focusGesture, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit point)
        {
            // The lookup key is the Java method name and its JNI signature joined by a dot. The
            // signature's first parameter is the listener itself, which is why _this is passed as
            // an ordinary argument.
            const string __id = "onFocusGesture.(Lcom/evsanix/datacapture/core/ui/gesture/FocusGestureListener;Lcom/evsanix/datacapture/core/ui/gesture/FocusGesture;Lcom/evsanix/datacapture/core/common/geometry/PointWithUnit;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                // Slot order follows the signature: 0 is the listener, 1 the gesture and 2 the
                // point. A null argument becomes IntPtr.Zero, a Java null, and a non-null one that
                // is not a Java.Lang.Object makes the cast throw.
                __args [0] = new JniArgumentValue (((object) _this) == null ? IntPtr.Zero : ((global::Java.Lang.Object) _this).Handle);
                __args [1] = new JniArgumentValue (((object) focusGesture) == null ? IntPtr.Zero : ((global::Java.Lang.Object) focusGesture).Handle);
                __args [2] = new JniArgumentValue ((object) point == null ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // The argument block holds only raw handles, so these calls stop each wrapper from
                // being collected, and its handle released, before the Java call ends, even when
                // that call throws.
                global::System.GC.KeepAlive (_this);
                global::System.GC.KeepAlive (focusGesture);
                global::System.GC.KeepAlive (point);
            }
        }

    }
}
