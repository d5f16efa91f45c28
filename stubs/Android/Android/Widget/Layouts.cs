// Stand-in for the Android layout containers (LinearLayout, RelativeLayout, FrameLayout, ScrollView)
// and ImageView. On the host nothing is drawn, so a container only keeps its children and settings.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            if (attrs?.GetAttributeValue(AndroidNamespace, "orientation") == "vertical")
            {
                Orientation = Orientation.Vertical;
            }
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public float Weight { get; set; }
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context)
            : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context)
            : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context)
            : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int ScrollY { get; private set; }

        public void ScrollTo(int x, int y) => ScrollY = y;

        public void SmoothScrollTo(int x, int y) => ScrollY = y;
    }

    public partial class ImageView : View
    {
        public ImageView(Context context)
            : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            var source = attrs?.GetAttributeValue(AndroidNamespace, "src");
            if (source != null)
            {
                ImageResource = context.Resources.ReferenceId(source);
            }
        }

        /// <summary>
        /// The drawable resource shown, or 0.
        /// </summary>
        public int ImageResource { get; private set; }

        public Android.Graphics.Bitmap ImageBitmap { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            ImageBitmap = null;
        }

        public void SetImageBitmap(Android.Graphics.Bitmap bitmap)
        {
            ImageBitmap = bitmap;
            ImageResource = 0;
        }
    }
}
