using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The entered-items list of an enter-assets step: the count, the items (tapping one selects it
    /// and shows the selection menu with Delete), and Scan and Key in. The action's own menu items go
    /// to the screen's options menu.
    /// </summary>
    public class EnterAssetsComponent : LinearLayout, IEnterAssetsComponentAdapter
    {
        private readonly BaseActivity activity;
        private List<IEnteredItem> enteredItems = new List<IEnteredItem>();
        private EnteredItemFormatter formatter = EnteredItemFormatter.Default;
        private bool showDirections;
        private Func<Task> scan;
        private Func<Task> keyIn;
        private Action assetSelected;
        private Func<Task> deleteSelected;
        private Action cancelEdit;

        public EnterAssetsComponent(Context context) : this(context, null)
        {
        }

        public EnterAssetsComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.enter_assets_component, this, true);

            ItemList.ChoiceMode = ChoiceMode.Multiple;
            ItemList.ItemClick += (_, args) =>
            {
                var item = enteredItems.ElementAtOrDefault(args.Position);
                if (item?.IsSelectionDisallowed == true)
                {
                    ItemList.SetItemChecked(args.Position, false);
                    activity.ShowToast(item.SelectionDisallowedMessage);
                    return;
                }

                assetSelected?.Invoke();
            };
            FindViewById<Button>(Resource.Id.enter_assets_scan).Click += async (_, _) => await (scan?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.enter_assets_key_in).Click += async (_, _) => await (keyIn?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.enter_assets_delete).Click += async (_, _) => await (deleteSelected?.Invoke() ?? Task.CompletedTask);
            var cancel = FindViewById<Button>(Resource.Id.enter_assets_cancel_edit);
            cancel.Text = LocalizableStrings.ButtonCancel;
            cancel.Click += (_, _) => cancelEdit?.Invoke();
        }

        private ListView ItemList => FindViewById<ListView>(Resource.Id.enter_assets_list);

        /// <summary>
        /// The action's own menu items, for the screen's options menu.
        /// </summary>
        public List<(string Title, Func<Task> Execute)> MenuItems { get; } = new List<(string, Func<Task>)>();

        public List<IEnteredItem> EnteredItems
        {
            get => enteredItems;
            set
            {
                enteredItems = value ?? new List<IEnteredItem>();
                var rows = enteredItems.Select(item => new ItemWithDetail
                {
                    Item = showDirections && item.DisplayDirection.HasValue() ? $"{item.DisplayName} ({item.DisplayDirection})" : item.DisplayName,
                    Detail = string.Join("\n", new[] { formatter.GetDetail(item) }
                        .Concat(formatter.AdditionalDataFuncs?.Select(f => f(item)) ?? Enumerable.Empty<string>())
                        .Where(d => d.HasValue())),
                    Warning = string.Join("\n", item.Messages?.Select(m => m.Text) ?? Enumerable.Empty<string>())
                }).ToList();
                activity.RunOnUiThread(() =>
                {
                    ItemList.ClearChoices();
                    ItemList.Adapter = new ItemWithDetailAdapter(activity, rows, null);
                });
            }
        }

        public IEnumerable<IEnteredItem> SelectedItems =>
            enteredItems.Where((_, position) => ItemList.IsItemChecked(position)).ToList();

        public void DeselectAllAssets() => activity.RunOnUiThread(() =>
        {
            ItemList.ClearChoices();
            ItemList.InvalidateViews();
        });

        public string AssetCount
        {
            set => activity.RunOnUiThread(() => FindViewById<TextView>(Resource.Id.enter_assets_count).Text = value);
        }

        public bool ShowTableHeader
        {
            set => activity.RunOnUiThread(() => FindViewById<View>(Resource.Id.enter_assets_header).SetVisibility(value));
        }

        /// <summary>
        /// Whether each item shows its direction (ship or return) beside its name.
        /// </summary>
        public bool ShowDirections
        {
            set => showDirections = value;
        }

        public void ShowContextualMenu() => ShowSelectionMenu(true);

        public void ShowToolbar() => ShowSelectionMenu(false);

        private void ShowSelectionMenu(bool selecting) => activity.RunOnUiThread(() =>
        {
            FindViewById<View>(Resource.Id.enter_assets_selection_menu).SetVisibility(selecting);
            FindViewById<View>(Resource.Id.enter_assets_toolbar).SetVisibility(!selecting);
        });

        public EnteredItemFormatter EnteredItemFormatter
        {
            set => formatter = value ?? EnteredItemFormatter.Default;
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }

        public Action AssetSelected
        {
            set => assetSelected = value;
        }

        public Func<Task> DeleteSelected
        {
            set => deleteSelected = value;
        }

        public Action CancelEdit
        {
            set => cancelEdit = value;
        }

        public void AddMenuItem(string menuItemTitle, Func<IActionAdapter, EnterAssetsComponentController, Task> menuItemAction, IActionAdapter adapter, EnterAssetsComponentController controller)
        {
            MenuItems.Add((menuItemTitle, () => menuItemAction(adapter, controller)));
            activity.InvalidateOptionsMenu();
        }

        public bool AllowManualEntry
        {
            set => activity.RunOnUiThread(() => FindViewById<View>(Resource.Id.enter_assets_key_in).SetVisibility(value));
        }
    }
}
