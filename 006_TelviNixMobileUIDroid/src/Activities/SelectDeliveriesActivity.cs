using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The deliveries kept on the device (recent ones, or those waiting to be signed), one row each;
    /// tapping a row selects it (or several, where the action allows) once the action accepts it.
    /// </summary>
    [Activity]
    public class SelectDeliveriesActivity : BaseActionActivity, ISelectDeliveriesAdapter
    {
        private List<IDeliverySummary> deliveries = new List<IDeliverySummary>();
        private Func<IDeliverySummary, Task<bool>> validateAndHandleDeliverySelection;

        private ListView List => FindViewById<ListView>(Resource.Id.select_deliveries_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_deliveries);
            List.ChoiceMode = ChoiceMode.Single;
            List.ItemClick += async (_, args) =>
            {
                if (validateAndHandleDeliverySelection != null && List.IsItemChecked(args.Position)
                    && !await validateAndHandleDeliverySelection(deliveries[args.Position]))
                {
                    List.SetItemChecked(args.Position, false);
                }
            };

            SelectDeliveriesController.Create(this);
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.select_deliveries_warning).SetTextAndVisibility(value);
        }

        public MessageWithDetails Instructions
        {
            set
            {
                FindViewById<TextView>(Resource.Id.select_deliveries_instructions).SetTextAndVisibility(value?.Message);
                FindViewById<TextView>(Resource.Id.select_deliveries_details).SetTextAndVisibility(value?.Details);
            }
        }

        public List<IDeliverySummary> EligibleDeliveries
        {
            set
            {
                deliveries = value ?? new List<IDeliverySummary>();
                List.Adapter = new DeliverySummaryAdapter(this, deliveries);
            }
        }

        public List<IDeliverySummary> SelectedDeliveries => deliveries.Where((_, position) => List.IsItemChecked(position)).ToList();

        public Func<IDeliverySummary, Task<bool>> ValidateAndHandleDeliverySelection
        {
            set => validateAndHandleDeliverySelection = value;
        }

        public bool AllowMultipleDeliverySelections
        {
            set => List.ChoiceMode = value ? ChoiceMode.Multiple : ChoiceMode.Single;
        }
    }
}
