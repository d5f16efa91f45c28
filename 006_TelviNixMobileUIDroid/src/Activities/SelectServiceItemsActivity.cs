using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Maintenance intake's service items: the service product codes chosen, each row with its description; Scan and
    /// Add new choose another, tapping a row removes it.
    /// </summary>
    [Activity]
    public class SelectServiceItemsActivity : BaseActionActivity, ISelectServiceItemsAdapter
    {
        private List<ServiceProductCode> serviceProductCodes = new List<ServiceProductCode>();
        private Func<Task> scan;
        private Func<Task> addOrUpdateServiceProductCode;
        private Func<ServiceProductCode, Task> removeServiceProduct;

        private ListView List => FindViewById<ListView>(Resource.Id.service_items_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_service_items);
            SetupActionBar(true);
            var add = FindViewById<Button>(Resource.Id.service_items_add);
            add.Text = LocalizableStrings.ButtonAddNew;
            add.Click += async (_, _) => await addOrUpdateServiceProductCode.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.service_items_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            List.ItemClick += async (_, args) => await removeServiceProduct.SafeInvokeAsync(serviceProductCodes[args.Position]);
            SelectServiceItemsController.Create(this);
        }

        public List<ServiceProductCode> ServiceProductCodes
        {
            set
            {
                serviceProductCodes = value ?? new List<ServiceProductCode>();
                List.Adapter = new ServiceProductCodeItemAdapter(this, serviceProductCodes);
            }
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public Func<Task> AddOrUpdateServiceProductCode
        {
            set => addOrUpdateServiceProductCode = value;
        }

        public Func<ServiceProductCode, Task> RemoveServiceProduct
        {
            set => removeServiceProduct = value;
        }
    }
}
