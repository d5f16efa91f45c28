// Stand-in for Android.App.Dialog and AlertDialog: windows over the current screen. Nothing is drawn;
// a shown dialog is kept in Dialog.Showing (newest last) with its title, message, buttons, list items
// and content view.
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

        private string[] items;

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Message { get; private set; }

        public IReadOnlyList<string> Items => items;

        public IReadOnlyDictionary<DialogButtonType, string> Buttons => buttons;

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

            public Builder SetCancelable(bool cancelable)
            {
                dialog.SetCancelable(cancelable);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.buttons[DialogButtonType.Positive] = text;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.buttons[DialogButtonType.Negative] = text;
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.items = items;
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
