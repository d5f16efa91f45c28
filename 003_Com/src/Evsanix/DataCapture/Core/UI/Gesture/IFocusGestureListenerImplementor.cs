/*
 * Provides a Java-visible object implementing IFocusGestureListener, created through the Java
 * class's no-argument constructor. It holds the sender it was given. Its OnFocusGesture has an
 * empty body, and __IsEmpty returns true for any value.
 */
using System;
using Android.Runtime;
using Evsanix.DataCapture.Core.Common.Geometry;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture
{
    [global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/ui/gesture/FocusGestureListenerImplementor")]
    internal sealed class IFocusGestureListenerImplementor : global::Java.Lang.Object, IFocusGestureListener
    {
        object sender;

        public IFocusGestureListenerImplementor (object sender)
            : base (
                global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/ui/gesture/FocusGestureListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
        {
            // Construction happens in two steps: the base call obtains the Java instance, and this
            // call completes it by running its ()V constructor once the managed peer exists.
            global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
            this.sender = sender;
        }

        public void OnFocusGesture (IFocusGesture focusGesture, global::Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit point)
        { }

        internal static bool __IsEmpty (IFocusGestureListenerImplementor value)
        {
            return true;
        }
    }
}
