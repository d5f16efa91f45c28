using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A row that shows a label and the selected value; tapping it opens the search for a new value.
    /// </summary>
    public class SearchableRowComponent : LinearLayout, ISearchableRowComponentAdapter
    {
        private Func<Task> rowClicked;
        private bool disabled;

        public SearchableRowComponent(Context context) : this(context, null)
        {
        }

        public SearchableRowComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.searchable_row_component, this, true);
            EventHandler clicked = async (_, _) =>
            {
                if (!disabled && rowClicked != null)
                {
                    await rowClicked();
                }
            };
            FindViewById<LinearLayout>(Resource.Id.searchable_row).Click += clicked;
            // A screen with several rows has each tapped by the row's own id.
            Click += clicked;
        }

        public string Label
        {
            set => FindViewById<TextView>(Resource.Id.searchable_row_label).Text = value;
        }

        public string SelectedText
        {
            set => FindViewById<TextView>(Resource.Id.searchable_row_value).Text = value;
        }

        public Func<Task> RowClicked
        {
            set => rowClicked = value;
        }

        public bool ShowLabel
        {
            set => FindViewById<TextView>(Resource.Id.searchable_row_label).SetVisibility(value);
        }

        public bool ShowRequiredIndicator
        {
            set => FindViewById<TextView>(Resource.Id.searchable_row_required).SetVisibility(value);
        }

        public bool Disabled
        {
            set
            {
                disabled = value;
                FindViewById<LinearLayout>(Resource.Id.searchable_row).Enabled = !value;
            }
        }

        public bool Visible
        {
            set => this.SetVisibility(value);
        }

        public List<string> SecondaryText
        {
            set => FindViewById<TextView>(Resource.Id.searchable_row_secondary).SetTextAndVisibility(value == null ? null : string.Join("\n", value));
        }
    }
}
