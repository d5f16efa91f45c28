using System;
using Android.Runtime;
using Java.Interop;

namespace Evsanix.DataCapture.Core.UI.Gesture
{
    [global::Android.Runtime.Register ("mono/com/evsanix/datacapture/core/ui/gesture/ZoomGestureListenerImplementor")]
    internal sealed class IZoomGestureListenerImplementor : global::Java.Lang.Object, IZoomGestureListener
    {
        object sender;

        /// <summary>
        /// Creates the Java-side object in two steps: StartCreateInstance allocates it, and
        /// FinishCreateInstance runs the "()V" constructor once the managed peer is bound to the
        /// handle.
        /// </summary>
        public IZoomGestureListenerImplementor (object sender)
            : base (
                global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/evsanix/datacapture/core/ui/gesture/ZoomGestureListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
            this.sender = sender;
        }

        /// <summary>
        /// The body is empty; zoom-in events that reach this object do nothing.
        /// </summary>
        public void OnZoomInGesture (IZoomGesture zoomGesture)
        { }

        /// <summary>
        /// The body is empty; zoom-out events that reach this object do nothing.
        /// </summary>
        public void OnZoomOutGesture (IZoomGesture zoomGesture)
        { }

        internal static bool __IsEmpty (IZoomGestureListenerImplementor value)
        {
            return true;
        }
    }
}
