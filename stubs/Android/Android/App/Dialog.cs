// Stand-in for Android.App.Dialog and AlertDialog: windows over the current screen. Nothing is drawn;
// a shown dialog is kept in Dialog.Showing (newest last) with its title, message, buttons, list items
// and content view. A press of an alert's button or item runs its handler, then closes the alert.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        private static readonly List<Dialog> showing = new List<Dialog>();

        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        /// <summary>
        /// The dialogs on screen, oldest first.
        /// </summary>
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (showing)
                {
                    return showing.ToList();
                }
            }
        }

        public string Title { get; private set; }

        public View ContentView { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;

        public void SetTitle(string title) => Title = title;

        public void SetContentView(View view) => ContentView = view;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }

            IsShowing = true;
            lock (showing)
            {
                showing.Add(this);
            }
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }

            IsShowing = false;
            lock (showing)
            {
                showing.Remove(this);
            }

            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes the dialog as the back key does, when it can be cancelled.
        /// </summary>
        public void Cancel()
        {
            if (!Cancelable)
            {
                return;
            }

            Dismiss();
        }
    }

    public partial class AlertDialog : Dialog
    {
        private readonly Dictionary<DialogButtonType, string> buttons = new Dictionary<DialogButtonType, string>();
        private readonly Dictionary<DialogButtonType, EventHandler<DialogClickEventArgs>> buttonHandlers = new Dictionary<DialogButtonType, EventHandler<DialogClickEventArgs>>();

        private string[] items;
        private EventHandler<DialogClickEventArgs> itemsHandler;

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Message { get; private set; }

        public IReadOnlyList<string> Items => items;

        public IReadOnlyDictionary<DialogButtonType, string> Buttons => buttons;

        /// <summary>
        /// Presses the button with this text, or else the list item with it (the same text first, else
        /// in any case), as a tap does: its handler runs and the alert closes. False when the alert
        /// shows neither.
        /// </summary>
        internal bool Press(string text) => Press(text, StringComparison.Ordinal) || Press(text, StringComparison.OrdinalIgnoreCase);

        private bool Press(string text, StringComparison comparison)
        {
            var button = buttons.Where(b => string.Equals(b.Value, text, comparison)).Select(b => (DialogButtonType?)b.Key).FirstOrDefault();
            var item = items == null ? -1 : Array.FindIndex(items, i => string.Equals(i, text, comparison));
            if (button == null && item < 0)
            {
                return false;
            }

            var handler = button == null ? itemsHandler : buttonHandlers.GetValueOrDefault(button.Value);
            handler?.Invoke(this, new DialogClickEventArgs(button == null ? item : (int)button.Value));
            Dismiss();
            return true;
        }

        public partial class Builder : Java.Lang.Object
        {
            private readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                dialog.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.SetContentView(view);
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                dialog.SetCancelable(cancelable);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.buttons[DialogButtonType.Positive] = text;
                dialog.buttonHandlers[DialogButtonType.Positive] = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.buttons[DialogButtonType.Negative] = text;
                dialog.buttonHandlers[DialogButtonType.Negative] = handler;
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.items = items;
                dialog.itemsHandler = handler;
                return this;
            }

            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content
{
    /// <summary>
    /// Stand-in for Android.Content.IDialogInterface: a dialog.
    /// </summary>
    public partial interface IDialogInterface
    {
    }
}
