using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The container that a sort (or a materials record) fills, scanned or keyed in (EnterContainer),
    /// with the controller of the current action.
    /// </summary>
    [Activity]
    public class EnterContainerActivity : BaseActionActivity, ISortContainerEnterContainerAdapter, ISimpleDeliverySortEnterContainerAdapter, IRecordMaterialsEnterContainerAdapter
    {
        private Func<Task> scan;
        private Func<Task> keyIn;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_container);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.enter_container_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.enter_container_key_in).Click += async (_, _) => await keyIn.SafeInvokeAsync();
            _ = AppData.CurrentAction switch
            {
                SimpleSortContainerForDeliveryAction => new SimpleDeliverySortEnterContainerController(this),
                RecordMaterialsAction => new RecordMaterialsEnterContainerController(this),
                _ => (BaseEnterContainerController)new SortContainerEnterContainerController(this)
            };
        }

        private void Show(int id, string text) => RunOnUiThread(() => FindViewById<TextView>(id).SetTextAndVisibility(text));

        public string WarningMessage
        {
            get => FindViewById<TextView>(Resource.Id.enter_container_warning).Text;
            set => Show(Resource.Id.enter_container_warning, value);
        }

        public string Instructions
        {
            set => Show(Resource.Id.enter_container_instructions, value);
        }

        public string Tag
        {
            set => Show(Resource.Id.enter_container_tag, value);
        }

        public string Ownership
        {
            set => Show(Resource.Id.enter_container_ownership, value);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }
    }
}
