// Stand-in for Android.Views.Choreographer, TextureView and MotionEvent, which the binding parts name,
// and for the soft keyboard's InputMethodManager. The host draws no frames and shows no keyboard.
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
        internal MotionEvent(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Views.InputMethods
{
    public partial class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Whether the soft keyboard is up; it goes up when shown and down when hidden.
        /// </summary>
        public bool IsKeyboardShown { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            IsKeyboardShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            var wasShown = IsKeyboardShown;
            IsKeyboardShown = false;
            return wasShown;
        }
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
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
