// Stand-in for the user's side of the Android host: the launcher that starts the app, the touch
// screen and keyboard that reach a view (found by its id name, as in R.id), a list's row, a menu item
// or a dialog's button (while a dialog shows, it alone takes the input), and the screen itself, read
// back as text (its title and menu, the shown views' texts, lists' numbered rows, dialogs, the
// notifications showing and new toasts). A host program or a test drives the app with these after
// BindApplication.
using System.Collections.Generic;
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
            while ((BackgroundWorkRunning || ShownDialogs.LastOrDefault() is { } top && IsProgress(top)) && SystemClock.UptimeMillis() < until);
        }

        /// <summary>
        /// Lets the app's background work and timers (a search that waits for typing to pause, a
        /// retry) run until it waits on the user again.
        /// </summary>
        public static void Wait() => RunUntilSettled(idleMillis: 2000);

        private static bool IsProgress(Dialog dialog)
        {
            var fields = new List<TextView>();
            if (dialog.ContentView != null)
            {
                CollectShown(dialog.ContentView, fields);
            }

            return !dialog.Cancelable && !(dialog is AlertDialog alert && (alert.Buttons.Count > 0 || alert.Items != null))
                && !fields.Any(f => f is Button or EditText);
        }

        /// <summary>
        /// The dialogs on screen, oldest first: those over the current screen (a dialog of a screen that
        /// another covers is hidden with it).
        /// </summary>
        private static List<Dialog> ShownDialogs => Dialog.Showing.Where(d => d.Context is not Activity owner || owner == CurrentActivity).ToList();

        /// <summary>
        /// The shown view with this id name: in the top dialog when one is shown (as on Android, a dialog
        /// takes the input: the screen and the dialogs under it get none until it closes), else on the
        /// current screen; null when none is shown.
        /// </summary>
        public static View FindViewByIdName(string idName)
        {
            var top = ShownDialogs.LastOrDefault();
            return FindShown(idName, top == null ? CurrentActivity?.Window.DecorView : top.ContentView);
        }

        /// <summary>
        /// True when a dialog takes the input and what the line targets is under it: the view with this id
        /// name (shown on the screen or in a dialog under the top one), or the screen itself when none is
        /// named (its menus, a long press).
        /// </summary>
        public static bool IsUnderDialog(string idName = null)
        {
            var dialogs = ShownDialogs;
            return dialogs.Count > 0 && (idName == null || FindViewByIdName(idName) == null
                && dialogs.SkipLast(1).Select(d => d.ContentView).Append(CurrentActivity?.Window.DecorView).Any(r => FindShown(idName, r) != null));
        }

        private static View FindShown(string idName, View root)
        {
            var id = Resources.Instance.GetIdentifier(idName, "id", Package.PackageName);
            var view = id == 0 ? null : root?.FindViewById(id);
            return view != null && IsShown(view) ? view : null;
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
        /// Taps row n (from 1, as DescribeScreen numbers them) of a list, a recycler view or the rows
        /// that a screen makes in code. Another view is tapped, and item n of the list that it opens
        /// (a drop-down) is picked. False when no enabled view of that name is shown, or it has no such
        /// row, or the row takes no tap.
        /// </summary>
        public static bool Tap(string idName, int row)
        {
            var view = FindViewByIdName(idName);
            var position = row - 1;
            if (view == null || !view.Enabled || position < 0)
            {
                return false;
            }

            if (view is IRowsView list)
            {
                return list.TapRow(position);
            }

            if (IsRowGroup(view))
            {
                var child = ((ViewGroup)view).GetChildAt(position);
                return child != null && child.Visibility == ViewStates.Visible && child.Enabled && child.PerformClick();
            }

            var before = ShownDialogs.LastOrDefault();
            view.PerformClick();
            RunUntilSettled();
            return ShownDialogs.LastOrDefault() is AlertDialog { Items: { } items } opened && opened != before
                && position < items.Count && opened.Press(items[position]);
        }

        /// <summary>
        /// Picks the shown, enabled menu item with this title: of the screen's options menu, or of a
        /// menu that a view shows (a drawer's). A dialog over the screen keeps its menus from the
        /// user. False when there is no such item.
        /// </summary>
        public static bool SelectMenuItem(string title)
        {
            if (CurrentActivity == null || IsUnderDialog())
            {
                return false;
            }

            var items = ShownMenus(CurrentActivity).SelectMany(m => m.Items.Where(i => i.Visible).Select(i => (menu: m, item: i))).ToList();
            var (menu, item) = items.FirstOrDefault(i => i.item.Title == title);
            (menu, item) = item == null ? items.FirstOrDefault(i => string.Equals(i.item.Title, title, StringComparison.OrdinalIgnoreCase)) : (menu, item);
            return item != null && menu.Select(item);
        }

        /// <summary>
        /// Presses the button (or picks the item) with this text in the top dialog: an alert's button
        /// or list item, or a shown, enabled button of its content view. False when it has none.
        /// </summary>
        public static bool PressDialogButton(string text)
        {
            var dialog = ShownDialogs.LastOrDefault();
            if (dialog is AlertDialog alert && alert.Press(text))
            {
                return true;
            }

            var buttons = new List<TextView>();
            if (dialog?.ContentView != null)
            {
                CollectShown(dialog.ContentView, buttons);
            }

            var button = buttons.FirstOrDefault(b => b.Enabled && b.Text == text)
                ?? buttons.FirstOrDefault(b => b.Enabled && string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));
            return button != null && button.PerformClick();
        }

        /// <summary>
        /// Draws one stroke across a view, as a finger signs on a pad: a touch down, moves and a touch
        /// up, in the view's pixels. False when no enabled view of that name is shown.
        /// </summary>
        public static bool Sign(string idName)
        {
            var view = FindViewByIdName(idName);
            if (view == null || !view.Enabled)
            {
                return false;
            }

            var points = new[] { (40f, 300f), (120f, 120f), (200f, 320f), (280f, 140f), (360f, 300f) };
            for (var i = 0; i < points.Length; i++)
            {
                var action = i == 0 ? MotionEventActions.Down : i == points.Length - 1 ? MotionEventActions.Up : MotionEventActions.Move;
                view.OnTouchEvent(MotionEvent.Obtain(0, i, action, points[i].Item1, points[i].Item2, 0));
            }

            return true;
        }

        /// <summary>
        /// A long press on the screen's background. False when it takes none, or a dialog covers it.
        /// </summary>
        public static bool LongPress() => !IsUnderDialog() && CurrentActivity?.Window.DecorView.PerformLongClick() == true;

        /// <summary>
        /// Presses the action with this title of a notification showing. False when none has it.
        /// </summary>
        public static bool PressNotificationAction(string title)
        {
            var action = NotificationManager.Notifications.SelectMany(n => n.Actions).FirstOrDefault(a => string.Equals(a.Title, title, StringComparison.OrdinalIgnoreCase));
            action.Intent?.Send();
            return action.Intent != null;
        }

        /// <summary>
        /// The back key: it cancels the top dialog, or else goes to the current screen.
        /// </summary>
        public static void Back()
        {
            var dialog = ShownDialogs.LastOrDefault();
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
        /// What the screen shows, one line each: the current activity with its title, its options
        /// menu, the texts of its shown views (with their id names), each list's numbered rows, the
        /// dialogs over it with their buttons and numbered items, and the toasts shown since the last
        /// call.
        /// </summary>
        public static string DescribeScreen()
        {
            var text = new StringBuilder();
            var activity = CurrentActivity;
            text.AppendLine("== " + (activity == null ? "(no screen)" : activity.GetType().Name + (string.IsNullOrEmpty(activity.Title) ? string.Empty : ": " + activity.Title)));
            if (activity != null)
            {
                DescribeMenu("  menu:", activity.OptionsMenu as Menu, text);
                DescribeViews(activity.Window.DecorView, text);
            }

            foreach (var dialog in ShownDialogs)
            {
                var alert = dialog as AlertDialog;
                var parts = new[] { dialog.Title, alert?.Message }.Where(p => !string.IsNullOrEmpty(p));
                text.AppendLine("  dialog: " + string.Join(": ", parts)
                    + (alert == null ? string.Empty : string.Concat(alert.Buttons.Values.Select(b => " [" + b + "]"))));
                for (var i = 0; i < (alert?.Items?.Count ?? 0); i++)
                {
                    text.AppendLine($"    {i + 1}. {alert.Items[i]}");
                }

                if (dialog.ContentView != null)
                {
                    DescribeViews(dialog.ContentView, text);
                }
            }

            foreach (var notification in NotificationManager.Notifications)
            {
                text.AppendLine("  notification: " + notification.Title + ": " + notification.Text + string.Concat(notification.Actions.Select(a => " [" + a.Title + "]")));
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

            var name = view.Id == View.NoId ? null : Resources.Instance.GetIdName(view.Id);
            if (view is TextView textView)
            {
                var shown = Shown(textView);
                if (shown.Length > 0 || name != null)
                {
                    text.AppendLine("  " + (name == null ? string.Empty : "[" + name + "] ") + shown + (view.Enabled ? string.Empty : " (disabled)"));
                }
            }

            DescribeMenu("  [" + name + "] menu:", (view as IMenuView)?.Menu, text);
            var list = view as IRowsView;
            if (list != null || IsRowGroup(view))
            {
                var rows = list?.Rows ?? Enumerable.Range(0, ((ViewGroup)view).ChildCount).Select(((ViewGroup)view).GetChildAt).ToList();
                text.AppendLine("  [" + name + "]" + (rows.Count == 0 ? " (no rows)" : string.Empty));
                for (var i = 0; i < rows.Count; i++)
                {
                    var texts = new List<TextView>();
                    CollectShown(rows[i], texts);
                    var shown = string.Join(" | ", texts.Select(Shown).Where(t => t.Length > 0))
                        + (list?.IsRowChecked(i) == true ? " (checked)" : string.Empty) + (rows[i].Enabled ? string.Empty : " (disabled)");
                    text.AppendLine($"    {i + 1}. " + shown.TrimStart());
                }
            }
            else if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    DescribeViews(group.GetChildAt(i), text);
                }
            }
        }

        /// <summary>
        /// The text on one line (its lines joined with " | "), or the hint in brackets when it is empty.
        /// </summary>
        private static string Shown(TextView view) => (view.Text.Length > 0 || view.Hint == null ? view.Text : "(" + view.Hint + ")").ReplaceLineEndings(" | ");

        /// <summary>
        /// One line with a menu's shown items, as [title], when it has any.
        /// </summary>
        private static void DescribeMenu(string label, Menu menu, StringBuilder text)
        {
            var items = menu?.Items.Where(i => i.Visible).ToList();
            if (items?.Count > 0)
            {
                text.AppendLine(label + string.Concat(items.Select(i => " [" + i.Title + (i.Enabled ? string.Empty : " (disabled)") + "]")));
            }
        }

        private static IEnumerable<Menu> ShownMenus(Activity activity)
        {
            var views = new List<View>();
            CollectShown(activity.Window.DecorView, views);
            return new[] { activity.OptionsMenu as Menu }.Concat(views.OfType<IMenuView>().Select(v => v.Menu)).Where(m => m != null);
        }

        /// <summary>
        /// The shown views of type T in the tree, in order.
        /// </summary>
        private static void CollectShown<T>(View view, List<T> found)
            where T : View
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }

            if (view is T match)
            {
                found.Add(match);
            }

            for (var i = 0; i < ((view as ViewGroup)?.ChildCount ?? 0); i++)
            {
                CollectShown(((ViewGroup)view).GetChildAt(i), found);
            }
        }

        /// <summary>
        /// Rows that a screen makes in code: a named view group that holds only text views (buttons
        /// among them) without ids, such as the home screen's actions.
        /// </summary>
        private static bool IsRowGroup(View view) =>
            view is ViewGroup group and not IRowsView && view.Id != View.NoId && Resources.Instance.GetIdName(view.Id) != null && group.ChildCount > 0
            && Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).All(c => c is TextView && c.Id == View.NoId);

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
