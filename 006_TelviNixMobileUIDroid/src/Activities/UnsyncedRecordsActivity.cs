using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The records saved on the device and not yet on the server, oldest first, with a button that
    /// sends them (ActionSync). Each row names the action, when it finished and its counts; the
    /// user's name shows when records of several users are on the device.
    /// </summary>
    [Activity]
    public class UnsyncedRecordsActivity : BaseModalActivity, IUnsyncedRecordsAdapter
    {
        private bool hasRecordsForDifferentUser;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.unsynced_records);
            ViewTitle = LocalizableStrings.DrawerUnsyncedRecords;
            FindViewById<Button>(Resource.Id.unsynced_sync_button).Click += async (_, _) => await Sync.SafeInvokeAsync();
            UnsyncedRecordsController.Create(this);
        }

        public IEnumerable<UnsyncedAction> Actions
        {
            set => FindViewById<ListView>(Resource.Id.unsynced_list).Adapter = new ItemWithDetailAdapter(this, value.Select((action, index) => new ItemWithDetail
            {
                Id = index,
                Item = action.ActionName,
                Detail = string.Join(" ", new[] { action.FinishedRelative, hasRecordsForDifferentUser ? action.UserDisplayName : null }
                    .Concat(action.Counts.Select(c => $"{c.Label}: {c.Count}")).Where(t => t.HasValue())),
                Warning = action.IsDeferred ? LocalizableStrings.UnsignedDeliveriesTitle : null
            }).ToList(), null);
        }

        public Func<Task> Sync { protected get; set; }

        public bool SyncEnabled
        {
            set => FindViewById<Button>(Resource.Id.unsynced_sync_button).Enabled = value;
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.unsynced_warning).SetTextAndVisibility(value);
        }

        public bool HasRecordsForDifferentUser
        {
            set => hasRecordsForDifferentUser = value;
        }
    }
}
