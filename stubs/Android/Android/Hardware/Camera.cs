// Stand-in for the camera classes that the binding parts name (Android.Hardware.Camera and
// Camera2.CameraCaptureSession). The host has no camera, so none is ever opened.
using Android.Runtime;

namespace Android.Hardware
{
    public partial class Camera : Java.Lang.Object
    {
        protected Camera(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public partial class Parameters : Java.Lang.Object
        {
            protected Parameters(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }
        }
    }
}

namespace Android.Hardware.Camera2
{
    public abstract partial class CameraCaptureSession : Java.Lang.Object
    {
        protected CameraCaptureSession(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract partial class StateCallback : Java.Lang.Object
        {
            protected StateCallback(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public abstract void OnConfigured(CameraCaptureSession session);

            public abstract void OnConfigureFailed(CameraCaptureSession session);
        }
    }
}
