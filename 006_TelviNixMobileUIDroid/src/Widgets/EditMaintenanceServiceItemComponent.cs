using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// Edits one service item of a maintenance order: its resolution code, notes and the assets it
    /// was done on. Assets are added by scanning or keying in, and can be selected for removal.
    /// </summary>
    public class EditMaintenanceServiceItemComponent : LinearLayout, IEditMaintenanceServiceItemComponentAdapter
    {
        private readonly BaseActivity activity;
        private List<IEnteredItem> enteredItems = new List<IEnteredItem>();
        private Func<Task> scan;
        private Func<Task> keyIn;
        private Action deleteSelectionsClicked;
        private Action cancelSelectionsClicked;

        public EditMaintenanceServiceItemComponent(Context context) : this(context, null)
        {
        }

        public EditMaintenanceServiceItemComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.edit_maintenance_service_item_component, this, true);

            AssetList.ChoiceMode = ChoiceMode.Multiple;
            AssetList.ItemClick += (_, args) =>
            {
                // Items that cannot be selected say why instead.
                var item = enteredItems[args.Position];
                if (item.IsSelectionDisallowed)
                {
                    AssetList.SetItemChecked(args.Position, false);
                    activity.ShowToast(item.SelectionDisallowedMessage);
                    return;
                }

                AssetSelectionChanged?.Invoke();
            };
            FindViewById<Button>(Resource.Id.service_item_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.service_item_key_in).Click += async (_, _) => await keyIn.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.service_item_delete_selections).Click += (_, _) => deleteSelectionsClicked?.Invoke();
            FindViewById<Button>(Resource.Id.service_item_cancel_selections).Click += (_, _) => cancelSelectionsClicked?.Invoke();
        }

        private ListView AssetList => FindViewById<ListView>(Resource.Id.service_item_assets);

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.service_item_instructions).SetTextAndVisibility(value);
        }

        public string ServiceItemName
        {
            set => FindViewById<TextView>(Resource.Id.service_item_name).Text = value;
        }

        public string ServiceItemDescription
        {
            set => FindViewById<TextView>(Resource.Id.service_item_description).SetTextAndVisibility(value);
        }

        public bool ShowResolutionCodeSearch
        {
            set => FindViewById<SearchableRowComponent>(Resource.Id.service_item_resolution_code).SetVisibility(value);
        }

        public ISearchableRowComponentAdapter ResolutionCodeSearch => FindViewById<SearchableRowComponent>(Resource.Id.service_item_resolution_code);

        public Input<string> ServiceItemNotes
        {
            set => activity.BindInput(FindViewById<EditText>(Resource.Id.service_item_notes), value);
        }

        public string Comments
        {
            set => FindViewById<TextView>(Resource.Id.service_item_comments).SetTextAndVisibility(value);
        }

        public List<IEnteredItem> EnteredItems
        {
            set
            {
                enteredItems = value ?? new List<IEnteredItem>();
                AssetList.Adapter = new ItemWithDetailAdapter(activity, enteredItems.Select(i => new ItemWithDetail
                {
                    Item = i.DisplayName,
                    Detail = i.Description
                }).ToList(), null);
            }
        }

        public Action AssetSelectionChanged { private get; set; }

        public IEnumerable<IEnteredItem> SelectedItems =>
            enteredItems.Where((_, position) => AssetList.IsItemChecked(position)).ToList();

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }

        /// <summary>
        /// Shows the bar that deletes or deselects the selected assets.
        /// </summary>
        public bool ShowContextMenu
        {
            set => FindViewById<LinearLayout>(Resource.Id.service_item_selection_bar).SetVisibility(value);
        }

        public Action DeleteSelectionsClicked
        {
            set => deleteSelectionsClicked = value;
        }

        public Action CancelSelectionsClicked
        {
            set => cancelSelectionsClicked = value;
        }
    }
}
