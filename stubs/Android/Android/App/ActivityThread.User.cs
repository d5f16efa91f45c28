// Stand-in for the user's side of the Android host: the launcher that starts the app, the touch
// screen and keyboard that reach a view (found by its id name, as in R.id), and the screen itself,
// read back as text (the shown views' texts, dialogs and new toasts). A host program or a test drives
// the app with these after BindApplication.
using System.Reflection;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static partial class ActivityThread
    {
        private static int toastsDescribed;

        /// <summary>
        /// Starts the app's launcher activity ([Activity(MainLauncher = true)]) as the home screen
        /// does: a MAIN/LAUNCHER intent in a new task.
        /// </summary>
        public static void StartLauncherActivity()
        {
            var launcher = Application.GetType().Assembly.GetTypes()
                .Single(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = new Intent(Application, launcher)
                .SetAction(Intent.ActionMain)
                .AddCategory(Intent.CategoryLauncher)
                .AddFlags(ActivityFlags.NewTask);
            Application.StartActivity(intent);
        }

        /// <summary>
        /// Runs the main thread until the app waits on the user: nothing has run for idleMillis and the
        /// top dialog, if any, is no progress (a dialog that can't be cancelled and has nothing to
        /// press), or the timeout has passed.
        /// </summary>
        public static void RunUntilSettled(int idleMillis = 200, int timeoutMillis = 30000)
        {
            var until = SystemClock.UptimeMillis() + timeoutMillis;
            do
            {
                Looper.MainLooper.RunUntilIdle(idleMillis);
            }
            while (Dialog.Showing.LastOrDefault() is { } top && IsProgress(top) && SystemClock.UptimeMillis() < until);
        }

        private static bool IsProgress(Dialog dialog) =>
            !dialog.Cancelable && dialog.ContentView == null && dialog is AlertDialog alert && alert.Buttons.Count == 0 && alert.Items == null;

        /// <summary>
        /// The shown view with this id name: in the top dialog first, then on the current screen; null
        /// when none is shown.
        /// </summary>
        public static View FindViewByIdName(string idName)
        {
            var id = Resources.Instance.GetIdentifier(idName, "id", Package.PackageName);
            if (id == 0)
            {
                return null;
            }

            var roots = Dialog.Showing.Reverse().Select(d => d.ContentView).Append(CurrentActivity?.Window.DecorView);
            return roots.Where(r => r != null).Select(r => r.FindViewById(id)).FirstOrDefault(v => v != null && IsShown(v));
        }

        /// <summary>
        /// Types into a text field: it takes the focus and its text becomes the given text. False when
        /// no enabled text field of that name is shown.
        /// </summary>
        public static bool TypeText(string idName, string text)
        {
            if (FindViewByIdName(idName) is not EditText field || !field.Enabled)
            {
                return false;
            }

            field.RequestFocus();
            field.Text = text;
            return true;
        }

        /// <summary>
        /// Taps a view; a disabled view takes no tap. False when no enabled view of that name is shown.
        /// </summary>
        public static bool Tap(string idName)
        {
            var view = FindViewByIdName(idName);
            if (view == null || !view.Enabled)
            {
                return false;
            }

            view.PerformClick();
            return true;
        }

        /// <summary>
        /// The back key: it cancels the top dialog, or else goes to the current screen.
        /// </summary>
        public static void Back()
        {
            var dialog = Dialog.Showing.LastOrDefault();
            if (dialog != null)
            {
                dialog.Cancel();
            }
            else
            {
                PressBack();
            }
        }

        /// <summary>
        /// What the screen shows, one line each: the current activity, the texts of its shown views
        /// (with their id names), the dialogs over it, and the toasts shown since the last call.
        /// </summary>
        public static string DescribeScreen()
        {
            var text = new StringBuilder();
            text.AppendLine("== " + (CurrentActivity?.GetType().Name ?? "(no screen)"));
            if (CurrentActivity != null)
            {
                DescribeViews(CurrentActivity.Window.DecorView, text);
            }

            foreach (var dialog in Dialog.Showing)
            {
                var alert = dialog as AlertDialog;
                var parts = new[] { dialog.Title, alert?.Message }.Where(p => !string.IsNullOrEmpty(p));
                text.AppendLine("  dialog: " + string.Join(": ", parts)
                    + (alert == null ? string.Empty : string.Concat(alert.Buttons.Values.Select(b => " [" + b + "]")))
                    + (alert?.Items == null ? string.Empty : " {" + string.Join(" | ", alert.Items) + "}"));
                if (dialog.ContentView != null)
                {
                    DescribeViews(dialog.ContentView, text);
                }
            }

            var toasts = Toast.Shown;
            foreach (var toast in toasts.Skip(toastsDescribed))
            {
                text.AppendLine("  toast: " + toast);
            }

            toastsDescribed = toasts.Count;
            return text.ToString();
        }

        private static void DescribeViews(View view, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }

            if (view is TextView textView)
            {
                var shown = textView.Text.Length > 0 || textView.Hint == null ? textView.Text : "(" + textView.Hint + ")";
                var name = view.Id == View.NoId ? null : Resources.Instance.GetIdName(view.Id);
                if (shown.Length > 0 || name != null)
                {
                    text.AppendLine("  " + (name == null ? string.Empty : "[" + name + "] ") + shown + (view.Enabled ? string.Empty : " (disabled)"));
                }
            }

            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    DescribeViews(group.GetChildAt(i), text);
                }
            }
        }

        private static bool IsShown(View view)
        {
            for (var current = view; current != null; current = current.Parent)
            {
                if (current.Visibility != ViewStates.Visible)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
