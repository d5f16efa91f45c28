using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The action's use state step: one row a use state, the chosen one checked. Locating offers
    /// its own three states (no change first).
    /// </summary>
    [Activity]
    public class SelectUseStateActivity : BaseActionActivity, ISelectUseStateAdapter, ILocateSelectUseStateAdapter
    {
        private List<UseState> useStates = new List<UseState>();
        private Action<UseState> useStateSelected;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_use_state);
            SetupActionBar(true);
            UseStateList.ItemClick += (_, args) => useStateSelected?.Invoke(useStates[args.Position]);

            if (Action is LocateAction)
            {
                LocateSelectUseStateController.Create(this);
            }
            else
            {
                SelectUseStateController.Create(this);
            }
        }

        private ListView UseStateList => FindViewById<ListView>(Resource.Id.use_state_list);

        public List<UseState> UseStates
        {
            set
            {
                useStates = value ?? new List<UseState>();
                UseStateList.Adapter = new StringAdapter(this, useStates.Select(u => u?.Name).ToList());
            }
        }

        public Action<UseState> UseStateSelected
        {
            set => useStateSelected = value;
        }

        /// <summary>
        /// Checks the row of the use state with the same id; null clears the check.
        /// </summary>
        public UseState SelectedUseState
        {
            set
            {
                UseStateList.ClearChoices();
                var index = value == null ? -1 : useStates.FindIndex(u => u?.Id == value.Id);
                if (index >= 0)
                {
                    UseStateList.SetItemChecked(index, true);
                }
            }
        }
    }
}
