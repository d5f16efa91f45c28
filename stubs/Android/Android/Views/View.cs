// Stand-in for Android.Views.View and ViewGroup: the view tree of a screen. A view keeps what the app
// sets on it (id, visibility, enabled and selected state, tag, colours, padding) and raises Click when
// it is clicked (PerformClick); FindViewById searches the tree by id.
// Views made by the layout inflater read their android: attributes in the constructor, as on a device.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        private bool focused;

        public View(Context context)
            : this(context, null, 0)
        {
        }

        public View(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            Context = context;
            if (attrs != null)
            {
                ReadAttributes(attrs);
            }
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public virtual int Id { get; set; } = NoId;

        public const int NoId = -1;

        public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;

        public virtual bool Enabled { get; set; } = true;

        public virtual bool Selected { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup Parent { get; internal set; }

        public View RootView
        {
            get
            {
                var view = this;
                while (view.Parent != null)
                {
                    view = view.Parent;
                }

                return view;
            }
        }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        private WindowTokenBinder windowToken;

        /// <summary>
        /// The token of the window the view is in (its root view's).
        /// </summary>
        public IBinder WindowToken => RootView.windowToken ??= new WindowTokenBinder();

        private sealed class WindowTokenBinder : Java.Lang.Object, IBinder
        {
        }

        public float Rotation { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public Drawable Background { get; set; }

        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public virtual void SetBackgroundResource(int resid) => Background = null;

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        /// <summary>
        /// Measures the view: an exact spec is taken as given; otherwise the view has no size of its
        /// own on the host, which draws nothing, so it measures as 0.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(widthMeasureSpec) : 0;
            MeasuredHeight = MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : 0;
        }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<KeyEventArgs> KeyPress;

        /// <summary>
        /// Raises Click as a tap on the view does; returns whether a handler was attached.
        /// </summary>
        public virtual bool PerformClick()
        {
            var handlers = Click;
            handlers?.Invoke(this, EventArgs.Empty);
            return handlers != null;
        }

        /// <summary>
        /// Raises LongClick as a long press on the view does; returns whether a handler took it.
        /// </summary>
        public virtual bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return LongClick != null && args.Handled;
        }

        public virtual bool HasFocus => focused;

        public bool RequestFocus()
        {
            if (Visibility != ViewStates.Visible)
            {
                return false;
            }

            var current = RootView.FindFocus();
            if (current == this)
            {
                return true;
            }

            if (current != null)
            {
                current.focused = false;
            }

            focused = true;
            return true;
        }

        public virtual View FindFocus() => focused ? this : null;

        /// <summary>
        /// Offers a key to the view's KeyPress handlers.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            var handlers = KeyPress;
            if (handlers == null)
            {
                return false;
            }

            var args = new KeyEventArgs(true, e.KeyCode, e);
            handlers(this, args);
            return args.Handled;
        }

        public T FindViewById<T>(int id)
            where T : View => FindViewTraversal(id) as T;

        public View FindViewById(int id) => FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        /// <summary>
        /// Runs the action later on the main thread.
        /// </summary>
        public bool Post(Action action) => new Handler(Looper.MainLooper).Post(action);

        /// <summary>
        /// Reads the android: attributes that every view has.
        /// </summary>
        private void ReadAttributes(IAttributeSet attrs)
        {
            var resources = Context?.Resources;
            var id = attrs.GetAttributeValue(AndroidNamespace, "id");
            if (id != null && resources != null)
            {
                Id = resources.ReferenceId(id);
            }

            Visibility = attrs.GetAttributeValue(AndroidNamespace, "visibility") switch
            {
                "gone" => ViewStates.Gone,
                "invisible" => ViewStates.Invisible,
                _ => ViewStates.Visible
            };

            Enabled = attrs.GetAttributeValue(AndroidNamespace, "enabled") != "false";

            var tag = attrs.GetAttributeValue(AndroidNamespace, "tag");
            if (tag != null)
            {
                Tag = new Java.Lang.String(resources?.Resolve(tag) ?? tag);
            }
        }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public partial class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }

        public static partial class MeasureSpec
        {
            private const int ModeShift = 30;
            private const int ModeMask = 0x3 << ModeShift;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1 << 30,
        AtMost = 2 << 30,
    }

    public partial class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.Parent = this;
            if (index < 0 || index > children.Count)
            {
                children.Add(child);
            }
            else
            {
                children.Insert(index, child);
            }
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children)
            {
                child.Parent = null;
            }

            children.Clear();
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }

            foreach (var child in children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public override View FindFocus() => base.FindFocus() ?? children.Select(c => c.FindFocus()).FirstOrDefault(f => f != null);

        public override bool HasFocus => FindFocus() != null;

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            var focusedChild = children.FirstOrDefault(c => c.HasFocus);
            return focusedChild?.DispatchKeyEvent(e) == true || base.DispatchKeyEvent(e);
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height)
                : base(width, height)
            {
            }
        }
    }
}
