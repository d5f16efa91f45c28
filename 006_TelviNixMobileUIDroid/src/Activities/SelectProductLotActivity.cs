using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The open product lots of the working location, newest first; tapping one chooses it to close.
    /// </summary>
    [Activity]
    public class SelectProductLotActivity : BaseActionActivity, ISelectProductLotAdapter
    {
        private List<ProductLotInfo> productLots = new List<ProductLotInfo>();
        private Action<ProductLotInfo> productLotSelected;
        private string warningMessage;

        private ListView List => FindViewById<ListView>(Resource.Id.product_lot_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_product_lot);
            List.ItemClick += (_, args) => productLotSelected?.Invoke(productLots[args.Position]);
            SelectProductLotController.Create(this);
        }

        public List<ProductLotInfo> ProductLots
        {
            set
            {
                productLots = value ?? new List<ProductLotInfo>();
                List.Adapter = new StringAdapter(this, productLots.Select(lot =>
                    string.Join(" | ", new[] { lot.LotNumber, lot.AssetFamilyName, lot.DateOpened.ToShortDateString(), lot.CreatedByUser }.Where(t => t.HasValue()))).ToList());
            }
        }

        public Action<ProductLotInfo> ProductLotSelected
        {
            set => productLotSelected = value;
        }

        public ProductLotInfo SelectedProductLot
        {
            set
            {
                var position = productLots.FindIndex(lot => lot.Id == value?.Id);
                List.ClearChoices();
                if (position >= 0)
                {
                    List.SetItemChecked(position, true);
                }
            }
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.product_lot_warning).SetTextAndVisibility(value);
            }
        }
    }
}
