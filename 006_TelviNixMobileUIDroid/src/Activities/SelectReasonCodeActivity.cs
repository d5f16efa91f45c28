using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Modal list of the difference reason codes for one item (named at the top); tapping a code
    /// closes it with that code, back closes it without one.
    /// </summary>
    [Activity]
    public class SelectReasonCodeActivity : BaseModalActivity, ISelectReasonCodeAdapter
    {
        private List<DifferenceReasonCode> reasonCodes = new List<DifferenceReasonCode>();
        private Action<DifferenceReasonCode> reasonCodeSelected;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_reason_code);

            var options = NavigationData.For(Intent).GetOptions<ReasonCodeOptions>();
            FindViewById<TextView>(Resource.Id.reason_code_item).SetTextAndVisibility(options.ItemDisplayName);
            FindViewById<TextView>(Resource.Id.reason_code_item_description).SetTextAndVisibility(options.ItemDescription);
            ReasonCodeList.ItemClick += (_, args) => reasonCodeSelected?.Invoke(reasonCodes[args.Position]);

            SelectReasonCodeController.Create(this, options);
        }

        private ListView ReasonCodeList => FindViewById<ListView>(Resource.Id.reason_code_list);

        public List<DifferenceReasonCode> ReasonCodes
        {
            set
            {
                reasonCodes = value ?? new List<DifferenceReasonCode>();
                ReasonCodeList.Adapter = new ItemWithDetailAdapter(this, reasonCodes.Select(r => new ItemWithDetail
                {
                    Id = r.Id,
                    Item = r.Code,
                    Detail = r.Description
                }).ToList(), null);
            }
        }

        /// <summary>
        /// Checks the row of the code with the same id; null clears the check.
        /// </summary>
        public DifferenceReasonCode SelectedReasonCode
        {
            set
            {
                ReasonCodeList.ClearChoices();
                var index = value == null ? -1 : reasonCodes.FindIndex(r => r.Id == value.Id);
                if (index >= 0)
                {
                    ReasonCodeList.SetItemChecked(index, true);
                }
            }
        }

        public Action<DifferenceReasonCode> OnReasonCodeSelected
        {
            set => reasonCodeSelected = value;
        }
    }
}
