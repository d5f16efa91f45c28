// Stand-in for Android.Widget.Toast: a short message over the screen. The host shows nothing, so each
// shown toast is kept in Toast.Shown, in order, for whoever drives the app to read.
using System.Collections.Generic;
using Android.Content;

namespace Android.Widget
{
    public partial class Toast : Java.Lang.Object
    {
        private static readonly List<string> shown = new List<string>();

        private Toast(string text)
        {
            Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// The texts of the toasts shown so far, oldest first.
        /// </summary>
        public static IReadOnlyList<string> Shown
        {
            get
            {
                lock (shown)
                {
                    return shown.ToList();
                }
            }
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show()
        {
            lock (shown)
            {
                shown.Add(Text);
            }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }
}
