using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using Color = Android.Graphics.Color;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Whether the asset just entered is classified as the last one (SameAsLastAsset, first view of
    /// classifying an asset): the last asset's product, billing code and price; Yes takes them, No
    /// goes on to choose.
    /// </summary>
    [Activity]
    public class SameAsLastAssetActivity : BaseSecondaryWorkflowActivity, ISameAsLastAssetAdapter
    {
        private Action yesClicked;
        private Func<Task> noClicked;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.same_as_last_asset);
            var yes = FindViewById<Button>(Resource.Id.same_as_last_yes);
            yes.Text = LocalizableStrings.Yes;
            yes.Click += (_, _) => yesClicked?.Invoke();
            var no = FindViewById<Button>(Resource.Id.same_as_last_no);
            no.Text = LocalizableStrings.No;
            no.Click += async (_, _) => await (noClicked?.Invoke() ?? Task.CompletedTask);
            SameAsLastAssetController.Create(this);
        }

        private void Show(int id, string text) => RunOnUiThread(() => FindViewById<TextView>(id).SetTextAndVisibility(text));

        public string Direction
        {
            set => Show(Resource.Id.same_as_last_direction, value);
        }

        public string ProductCodeName
        {
            set => Show(Resource.Id.same_as_last_product_code, value);
        }

        public string ProductCodeDescription
        {
            set => Show(Resource.Id.same_as_last_product_description, value);
        }

        public string BillingCode
        {
            set => Show(Resource.Id.same_as_last_billing_code, value);
        }

        public string UnitPrice
        {
            set => Show(Resource.Id.same_as_last_unit_price, value);
        }

        public string Comments
        {
            set => Show(Resource.Id.same_as_last_comments, value);
        }

        public string CurrentAssetDisplayName
        {
            set => Show(Resource.Id.same_as_last_current_asset, value);
        }

        public Action YesClicked
        {
            set => yesClicked = value;
        }

        public Func<Task> NoClicked
        {
            set => noClicked = value;
        }

        public DirectionColor LastAssetColor
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.same_as_last_direction)
                .SetTextColor(value == DirectionColor.Ship ? Color.DarkGreen : Resource.Color.colorAccent.ToAndroidColor(this)));
        }
    }
}
