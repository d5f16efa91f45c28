/*
 * Builds the list of use states offered for an action, shows it with the no-change entry first and
 * the rest by name, and keeps the chosen use state in the action data. The source list is fixed
 * for one action ID, taken from a '|'-separated option, or else the whole repository. Each
 * selection goes through UseStateSelected, which stores it, saves crash recovery and re-validates,
 * so Continue is enabled exactly while the action data holds a use state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectUseStateController
        : BaseActionController<ISelectUseStateAdapter, IAction, SelectUseStateController>
    {
        private readonly UseStateRepository useStateRepository;

        public SelectUseStateController(ISelectUseStateAdapter adapter)
            : base(adapter)
        {
            useStateRepository = IoC.Resolve<UseStateRepository>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            IEnumerable<UseState> useStates;
            // For action ID 3 the list is fixed to the use states with IDs 0, 1 and 2, each
            // fetched from the repository.
            if (Action.ActionId == 3)
            {
                useStates = new[] { 0, 1, 2 }.Select(GetUseState);
            }
            else
            {
                // The option is parsed as integer IDs, so "1|4" becomes [1, 4]; int.Parse throws
                // on any non-numeric entry.
                var filter = Action.GetOption<string>("UseStateFilter")
                        ?.Split('|')
                        .Select(int.Parse)
                        .ToList();

                useStates = filter.None()
                    ? useStateRepository.GetAll()
                    : filter.Select(GetUseState);
            }

            Adapter.UseStates = useStates
                .OrderByDescending((u) => u.Id == (int)UseStates.NoChange)
                .ThenBy((u) => u.Name)
                .ToList();

            Adapter.UseStateSelected = UseStateSelected;

            var actionData = Action.GetActionData<UseState>(ActionDataType.UseState);
            // Existing action data wins; otherwise the no-change entry is preselected and stored
            // as if picked. SingleOrDefault yields null when there is none, which leaves Continue
            // disabled, and throws when more than one matches.
            if (actionData is not null)
            {
                Adapter.SelectedUseState = actionData;
            }
            else
            {
                var selected = useStates.SingleOrDefault((u) => u.Id == (int)UseStates.NoChange);
                Adapter.SelectedUseState = selected;
                UseStateSelected(selected);
            }

            Validate();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            Validate();
        }

        private void Validate()
        {
            Adapter.CanContinue = Action.GetActionData<UseState>(ActionDataType.UseState) is not null;
        }

        private UseState GetUseState(int useStateId)
        {
            return useStateRepository.Get(useStateId);
        }

        private void UseStateSelected(UseState useState)
        {
            // Storing first lets the crash-recovery save and Validate see the new value.
            Action.SetActionData(ActionDataType.UseState, useState);

            SaveCrashRecovery();
            Validate();
        }
    }
}
