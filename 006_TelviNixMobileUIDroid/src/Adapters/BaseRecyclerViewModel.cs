/*
 * Base view holder that hooks the row view's click and long-click events once, in the constructor,
 * and forwards them to the OnClick and OnLongPress delegates. The adapter reassigns those
 * delegates on each bind, and a null delegate makes the event do nothing.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public abstract class BaseRecyclerViewModel : RecyclerView.ViewHolder
    {
        protected BaseRecyclerViewModel(View view) : base(view)
        {
            view.Click += async (s, e) =>
            {
                if (OnClick != null) await OnClick();
            };

            view.LongClick += async (s, e) =>
            {
                if (OnLongPress != null) await OnLongPress();
            };
        }

        public Func<Task>? OnClick { private get; set; }
        public Func<Task>? OnLongPress { private get; set; }

        /// <summary>
        /// Reads the view's own Selected state. Setting true also applies the highlight background,
        /// while setting false leaves the background unchanged.
        /// </summary>
        public virtual bool IsSelected
        {
            get => ItemView.Selected;
            set
            {
                if (ItemView == null)
                {
                    return;
                }

                ItemView.Selected = value;

                if (value)
                {
                    ItemView.SetBackgroundResource(Resource.Drawable.gradient_background);
                }
            }
        }
    }
}
