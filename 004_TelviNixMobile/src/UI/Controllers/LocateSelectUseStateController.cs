/*
 * Offers three use states loaded from the reference repository. It restores the choice stored on
 * the current action, or defaults to the first entry. Each new choice is written back to the
 * action and followed by a crash-recovery save.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Data.Repositories.Reference;


namespace TelviNix.Mobile.UI.Controllers
{
    public class LocateSelectUseStateController : BaseActionController<ILocateSelectUseStateAdapter, IAction, LocateSelectUseStateController>
    {
        private readonly UseStateRepository useStateRepository;

        private UseState selectedUseState;


        public LocateSelectUseStateController(ILocateSelectUseStateAdapter adapter)
            : base(adapter)
        {
            useStateRepository = IoC.Resolve<UseStateRepository>();
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Order matters: the first entry, NoChange, is the default when the action holds no
            // choice.
            var useStates = new List<UseState>
            {
                GetUseState(UseStates.NoChange), 
                GetUseState(UseStates.NotReadyForUse),
                GetUseState(UseStates.ReadyForUse)
            };
            Adapter.UseStates = useStates;
            Adapter.UseStateSelected = UseStateSelected;

            // A previously stored choice is only shown on the adapter, not saved again.
            selectedUseState = Action.GetActionData<UseState>(ActionDataType.UseState);
            if (selectedUseState != null)
            {
                Adapter.SelectedUseState = selectedUseState;
            }
            else
            {
                var defaultUseState = useStates.First();

                Adapter.SelectedUseState = defaultUseState;
                // Going through the callback records the default on the action and saves crash
                // recovery, just as a user pick would.
                UseStateSelected(defaultUseState);
            }
        }

        private UseState GetUseState(UseStates useState)
        {
            // The enum value is cast to int and used as the repository key.
            return useStateRepository.Get((int)useState);
        }

        private void UseStateSelected(UseState useState)
        {
            selectedUseState = useState;

            Action.SetActionData(ActionDataType.UseState, selectedUseState);
            SaveCrashRecovery(null, null);
        }
    }
}
