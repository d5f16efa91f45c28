using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The chosen product lot with its ramp lots; Next closes it on the server.
    /// </summary>
    [Activity]
    public class ReviewProductLotDetailsActivity : BaseActionActivity, IReviewProductLotDetailsAdapter
    {
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.review_product_lot_details);
            ReviewProductLotDetailsController.Create(this);
        }

        public string LotNumber
        {
            set => FindViewById<TextView>(Resource.Id.product_lot_number).Text = $"{LocalizableStrings.LabelLotNumber}: {value}";
        }

        public string AssetFamily
        {
            set => FindViewById<TextView>(Resource.Id.product_lot_asset_family).Text = $"{LocalizableStrings.LabelAssetFamily}: {value}";
        }

        public string DateOpened
        {
            set => FindViewById<TextView>(Resource.Id.product_lot_date_opened).Text = value;
        }

        public string CreatedByUser
        {
            set => FindViewById<TextView>(Resource.Id.product_lot_created_by).Text = value;
        }

        public List<RampLotInfo> RampLots
        {
            set => FindViewById<ListView>(Resource.Id.product_lot_ramp_lots).Adapter = new StringAdapter(this,
                (value ?? new List<RampLotInfo>()).Select(lot => string.Join(" | ", new[] { lot.LotNumber, lot.CreatedByUser }.Where(t => t.HasValue()))).ToList());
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
