using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Modal screen that picks one item of type T from a searchable list, optionally with a
    /// measurement; the result goes back to the screen that opened it.
    /// </summary>
    public class SelectItemActivity<T> : BaseActivity, ISelectItemAdapter
        where T : class, ISelectableItem
    {
        private bool enableDone;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_item);
            SetupActionBar(true);
            SelectItemController<T>.Create(this, NavigationData.For(Intent).GetOptions<SearchOptions>());
        }

        public List<(string, string)> DataRows
        {
            set
            {
                var rows = FindViewById<LinearLayout>(Resource.Id.select_item_data_rows);
                rows.RemoveAllViews();
                foreach (var (label, text) in value ?? new List<(string, string)>())
                {
                    rows.AddView(new TextView(this) { Text = $"{label}: {text}" });
                }

                rows.SetVisibility(rows.ChildCount > 0);
            }
        }

        public bool CollectMeasurement
        {
            set
            {
                FindViewById<View>(Resource.Id.select_item_measurement_label).SetVisibility(value);
                FindViewById<View>(Resource.Id.select_item_measurement).SetVisibility(value);
            }
        }

        public ICollectMeasurementComponentAdapter CollectMeasurementComponent => FindViewById<CollectMeasurementComponent>(Resource.Id.select_item_measurement);

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.select_item_search);

        public string MeasurementLabel
        {
            set => FindViewById<TextView>(Resource.Id.select_item_measurement_label).Text = value;
        }

        public bool MustSelectItem { protected get; set; }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone
        {
            set
            {
                enableDone = value;
                InvalidateOptionsMenu();
            }
        }

        public string ViewTitle
        {
            set => SupportActionBar.Title = value;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.modal, menu);
            menu.FindItem(Resource.Id.action_done).SetEnabled(enableDone);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_done && enableDone)
            {
                Done?.Invoke();
                DoneAsync?.Invoke();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            if (Cancel != null || CancelAsync != null)
            {
                Cancel?.Invoke();
                CancelAsync?.Invoke();
            }
            else
            {
                CancelAndDismiss();
            }
        }

        public void SuccessAndDismiss(object returnValue)
        {
            NavigationData.For(Intent).SetResult(returnValue);
            Finish();
        }

        public void CancelAndDismiss()
        {
            NavigationData.For(Intent).SetResult(null);
            Finish();
        }
    }
}
