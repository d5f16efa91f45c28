// Stand-in for Android.Views.Choreographer, TextureView and MotionEvent, which the binding parts name,
// and for the soft keyboard's InputMethodManager. The host draws no frames and shows no keyboard; a
// touch is a MotionEvent that the host makes (Obtain) and hands to a view's OnTouchEvent.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public partial class Choreographer : Java.Lang.Object
    {
        protected Choreographer(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public partial class TextureView : View
    {
        public TextureView(Context context)
            : base(context)
        {
        }

        public TextureView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        protected TextureView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public sealed partial class MotionEvent : Java.Lang.Object
    {
        private float x;
        private float y;

        internal MotionEvent(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public MotionEventActions Action { get; private set; }

        /// <summary>
        /// A touch at (x, y) in the view's pixels.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { Action = action, x = x, y = y };

        public float GetX() => x;

        public float GetY() => y;
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
    }
}

namespace Android.Views.InputMethods
{
    public partial class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// The keyboard is never shown, so there is none to hide.
        /// </summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }
}

namespace Android.OS
{
    /// <summary>
    /// Stand-in for Android.OS.IBinder: a token for a window.
    /// </summary>
    public partial interface IBinder
    {
    }
}
