using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The fill's last step: the summary of what was filled (assets, product code, lot).
    /// </summary>
    [Activity]
    public class FillConfirmationActivity : BaseActionActivity, IFillConfirmationAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.action_summary);
            FillConfirmationController.Create(this);
        }

        public List<ActionSummaryItem> SummaryData
        {
            set => FindViewById<ListView>(Resource.Id.summary_list).Adapter = new ActionSummaryAdapter(this, value);
        }
    }
}
