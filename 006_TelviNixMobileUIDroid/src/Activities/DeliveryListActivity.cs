using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The delivery's step where its items are entered: the ship and return
    /// totals, the scan mode for the hardware scanner, and the ways in: camera scan, key in, products,
    /// add new; the entered items are reviewed from here.
    /// </summary>
    [Activity]
    public class DeliveryListActivity : BaseActionActivity, IDeliveryListAdapter
    {
        private readonly Dictionary<int, Func<Task>> buttons = new Dictionary<int, Func<Task>>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_list);

            SetButton(Resource.Id.delivery_list_ship, LocalizableStrings.ButtonShip);
            SetButton(Resource.Id.delivery_list_return, LocalizableStrings.ButtonReturn);
            SetButton(Resource.Id.delivery_list_scan, LocalizableStrings.LabelScan);
            SetButton(Resource.Id.delivery_list_key_in, null);
            SetButton(Resource.Id.delivery_list_review, LocalizableStrings.ViewTitleReviewAssets);
            SetButton(Resource.Id.delivery_list_add_product, LocalizableStrings.AddByProductTitle);
            SetButton(Resource.Id.delivery_list_add_new_ship, $"{LocalizableStrings.ButtonAddNew} ({LocalizableStrings.ModeShip})");
            SetButton(Resource.Id.delivery_list_add_new_return, $"{LocalizableStrings.ButtonAddNew} ({LocalizableStrings.ModeReturn})");
            SetButton(Resource.Id.delivery_list_photos, LocalizableStrings.RowLabelPhotos);

            DeliveryListController.Create(this);
        }

        private void SetButton(int id, string text)
        {
            var button = FindViewById<Button>(id);
            button.Text = text ?? button.Text;
            button.Click += async (_, _) =>
            {
                if (buttons.TryGetValue(id, out var action) && action != null)
                {
                    await action();
                }
            };
        }

        /// <summary>
        /// Gives a button its action; one without an action is hidden.
        /// </summary>
        private void SetAction(int id, Func<Task> action)
        {
            buttons[id] = action;
            FindViewById<Button>(id).SetVisibility(action != null);
        }

        public Func<Task> Scan
        {
            set => SetAction(Resource.Id.delivery_list_scan, value);
        }

        public Func<Task> KeyIn
        {
            set => SetAction(Resource.Id.delivery_list_key_in, value);
        }

        public Func<Task> ReviewAssets
        {
            set => SetAction(Resource.Id.delivery_list_review, value);
        }

        public Action Ship
        {
            set => SetAction(Resource.Id.delivery_list_ship, Run(value));
        }

        public Action Return
        {
            set => SetAction(Resource.Id.delivery_list_return, Run(value));
        }

        public Func<Task> AddProduct
        {
            set => SetAction(Resource.Id.delivery_list_add_product, value);
        }

        public Func<Task> AddNewAssetShip
        {
            set => SetAction(Resource.Id.delivery_list_add_new_ship, value);
        }

        public Func<Task> AddNewAssetReturn
        {
            set => SetAction(Resource.Id.delivery_list_add_new_return, value);
        }

        public Func<Task> OpenPhotoGallery
        {
            set => SetAction(Resource.Id.delivery_list_photos, value);
        }

        public string LastAddedAssetIdentifier
        {
            set => FindViewById<TextView>(Resource.Id.delivery_list_last_added).SetTextAndVisibility(value);
        }

        public ShipReturnMode CurrentScanMode
        {
            set => FindViewById<TextView>(Resource.Id.delivery_list_mode).SetTextAndVisibility(value == ShipReturnMode.Return ? LocalizableStrings.ModeReturn : LocalizableStrings.ModeShip);
        }

        public decimal TotalShipQuantity
        {
            set => FindViewById<TextView>(Resource.Id.delivery_list_ship_total).Text = $"{LocalizableStrings.ModeShip}: {value.Normalize()}";
        }

        public int TotalReturnQuantity
        {
            set => FindViewById<TextView>(Resource.Id.delivery_list_return_total).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        /// <summary>
        /// With the hardware scanner the user switches between ship and return here.
        /// </summary>
        public bool ShowHardwareScanViews
        {
            set => FindViewById(Resource.Id.delivery_list_modes).SetVisibility(value);
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.delivery_list_warning).SetTextAndVisibility(value);
        }

        private static Func<Task> Run(Action action) => action == null ? null : () =>
        {
            action();
            return Task.CompletedTask;
        };
    }
}
