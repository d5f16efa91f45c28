using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A sort's last step when the container holds more than it may: the assets over its capacity,
    /// and the choice to save and exit or to save and sort them into a new container.
    /// </summary>
    [Activity]
    public class ConfirmOverCapacityActivity : BaseActionActivity, IConfirmOverCapacityAdapter
    {
        private Func<Task> saveAndExit;
        private Func<Task> saveAndStartNewSort;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.confirm_over_capacity);
            FindViewById<Button>(Resource.Id.over_capacity_save_and_exit).Click += async (_, _) => await saveAndExit.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.over_capacity_save_and_new_sort).Click += async (_, _) => await saveAndStartNewSort.SafeInvokeAsync();
            ConfirmOverCapacityController.Create(this);
        }

        public string Instruction
        {
            set => FindViewById<TextView>(Resource.Id.over_capacity_instruction).Text = value;
        }

        public List<AssetEntry> OverCapacityAssets
        {
            set => FindViewById<ListView>(Resource.Id.over_capacity_assets).Adapter =
                new StringAdapter(this, (value ?? new List<AssetEntry>()).Select(asset => asset.DisplayName).ToList());
        }

        public Func<Task> SaveAndExit
        {
            set => saveAndExit = value;
        }

        public Func<Task> SaveAndStartNewSort
        {
            set => saveAndStartNewSort = value;
        }
    }
}
