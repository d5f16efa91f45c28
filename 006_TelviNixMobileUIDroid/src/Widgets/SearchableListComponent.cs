using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A search field over a list of items: typing filters (through the controller's FilterText),
    /// tapping an item selects it, and the scan icon looks an item up by scanning.
    /// </summary>
    public class SearchableListComponent : LinearLayout, ISearchableListComponentAdapter
    {
        private readonly BaseActivity activity;
        private List<SearchItem> items = new List<SearchItem>();
        private Func<SearchItem, Task> itemSelected;
        private Func<Task> scanItem;
        private bool disabled;

        public SearchableListComponent(Context context) : this(context, null)
        {
        }

        public SearchableListComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.searchable_list_component, this, true);

            ItemList.ChoiceMode = ChoiceMode.Single;
            ItemList.ItemClick += async (_, args) =>
            {
                if (disabled || itemSelected == null || args.Position >= items.Count)
                {
                    return;
                }

                await itemSelected(items[args.Position]);
            };
            FindViewById<ImageView>(Resource.Id.searchable_list_scan).Click += async (_, _) =>
            {
                if (!disabled && scanItem != null)
                {
                    await scanItem();
                }
            };
        }

        private ListView ItemList => FindViewById<ListView>(Resource.Id.searchable_list_items);

        private EditText SearchText => FindViewById<EditText>(Resource.Id.searchable_list_search);

        public string PlaceholderText
        {
            set => SearchText.Hint = value;
        }

        public List<SearchItem> Items
        {
            set => activity.RunOnUiThread(() =>
            {
                items = value ?? new List<SearchItem>();
                ItemList.Adapter = new ItemWithDetailAdapter(activity, items.Select(i => new ItemWithDetail
                {
                    Id = i.TId,
                    Item = i.DisplayText,
                    Detail = i.SecondaryText.HasItems() ? string.Join("\n", i.SecondaryText) : null
                }).ToList(), null);
            });
        }

        public Input<string> FilterText
        {
            set => activity.BindInput(SearchText, value);
        }

        public bool ShowItems
        {
            set => ItemList.SetVisibility(value);
        }

        public void ScrollItemsToTop() => ItemList.SetSelection(0);

        public void DeselectItems() => ItemList.ClearChoices();

        public Func<SearchItem, Task> ItemSelected
        {
            set => itemSelected = value;
        }

        /// <summary>
        /// Marks the item with the same id as selected; null clears the selection.
        /// </summary>
        public SearchItem SelectedItem
        {
            set
            {
                ItemList.ClearChoices();
                var index = value == null ? -1 : items.FindIndex(i => i.TId == value.TId);
                if (index >= 0)
                {
                    ItemList.SetItemChecked(index, true);
                    ItemList.SetSelection(index);
                }
            }
        }

        public Func<Task> ScanItem
        {
            set => scanItem = value;
        }

        public bool DisableScan
        {
            set => FindViewById<ImageView>(Resource.Id.searchable_list_scan).SetVisibility(!value);
        }

        public bool Disabled
        {
            set
            {
                disabled = value;
                SearchText.Enabled = !value;
                ItemList.Enabled = !value;
            }
        }

        public int MaxLength
        {
            set => SearchText.SetFilters(value > 0 ? new IInputFilter[] { new InputFilterLengthFilter(value) } : new IInputFilter[0]);
        }

        public bool ShowSearch
        {
            set => FindViewById<LinearLayout>(Resource.Id.searchable_list_search_row).SetVisibility(value);
        }
    }
}
