using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A secondary workflow step that spreads a product's quantity over its lot numbers: one row a
    /// lot, whose quantity is typed or stepped with - and +. The maintenance workflows keep their
    /// options as maintenance quantities, the others as a product for a load.
    /// </summary>
    [Activity]
    public class EnterLotQuantityActivity : BaseSecondaryWorkflowActivity, IEnterLotQuantityAdapter
    {
        private Func<decimal, string, decimal> lotQuantityChanged;
        private Func<decimal, string, decimal> setLotQuantity;
        private int maximumPrecisionAllowed;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_lot_quantity);
            if (Workflow.WorkflowType is SecondaryWorkflowType.MaintenanceWorkOrderEnterQuantity or SecondaryWorkflowType.MaintenanceAddHardGoods)
            {
                EnterLotQuantityController<MaintenanceWorkOrderEnterQuantityOptions>.Create(this);
            }
            else
            {
                EnterLotQuantityController<SelectProductForLoadOptions>.Create(this);
            }
        }

        public List<LotNumberProductCodeLine> Lines
        {
            set => FindViewById<ListView>(Resource.Id.lot_quantity_list).Adapter =
                new LotNumberProductCodeLineAdapter(this, value, lotQuantityChanged, setLotQuantity, maximumPrecisionAllowed);
        }

        public Func<decimal, string, decimal> LotQuantityChanged
        {
            set => lotQuantityChanged = value;
        }

        public Func<decimal, string, decimal> SetLotQuantity
        {
            set => setLotQuantity = value;
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.lot_quantity_instructions).SetTextAndVisibility(value);
        }

        public int MaximumPrecisionAllowed
        {
            set => maximumPrecisionAllowed = value;
        }
    }
}
