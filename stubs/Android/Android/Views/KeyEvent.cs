// Stand-in for Android.Views.KeyEvent and the related enums: a key press as a keyboard or a
// keyboard-style scanner delivers it.
namespace Android.Views
{
    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
            : this(action, code, 0)
        {
        }

        /// <summary>
        /// A key event that types the given character (0 for keys that type none).
        /// </summary>
        public KeyEvent(KeyEventActions action, Keycode code, int unicodeChar)
        {
            Action = action;
            KeyCode = code;
            UnicodeChar = unicodeChar;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }

        public int UnicodeChar { get; }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        VolumeUp = 24,
        VolumeDown = 25,
        Enter = 66,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        AdjustResize = 0x10,
        AdjustPan = 0x20,
    }
}
