/*
 * Lets the user build the list of departments (holders) that a customer audit covers under the
 * action's parent holder. InitializeAsync wires the adapter's row click, cancel, delete and add
 * callbacks to this controller. Each of those changes ends in RefreshAdapter, which re-sorts the
 * list, toggles the context menu, rewrites the instructions and revalidates. selectedHolders
 * tracks the rows picked for deletion and is shared by OnClick, DeselectAll and DeleteSelected.
 * Adding a department is refused offline. Moving on checks the selections against the server's
 * audit data, fetching it again when online or offering the previously saved selections when
 * offline.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class EditAuditHoldersController : BaseActionController<IEditAuditHoldersAdapter, CustomerAuditAction, EditAuditHoldersController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly INetworkStatusProvider networkStatusProvider;
        /// <summary>
        /// Holders the user has toggled on for deletion; OnClick keeps this list in step with each
        /// row's IsSelected, and DeselectAll empties it.
        /// </summary>
        private readonly List<Holder> selectedHolders = new List<Holder>();

        public EditAuditHoldersController(IEditAuditHoldersAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Wires the adapter's user actions to this controller; the first RefreshAdapter then
            // fills the list, the menu, the instructions and the Continue state.
            Adapter.OnRowClick = OnClick;
            Adapter.CancelSelections = DeselectAll;
            Adapter.DeleteSelections = DeleteSelected;
            Adapter.AddHolder = AddHolder;
            RefreshAdapter();
        }

        private string GetInstructions()
        {
            // There are three cases: with no holders yet, the message names the parent holder; a
            // single-department audit names that department and the parent; anything else gets a
            // generic message.
            if (Action.AuditHolders.Count == 0)
            {
                return LocalizableStrings.SelectAuditHoldersInstructionsForNoDepartment.FormatUsing(
                    Action.ParentHolder.ShortName);
            }

            if (Action.IsAuditingASingleDepartment)
            {
                // Single() throws unless AuditHolders holds exactly one entry.
                var singleDepartment = Action.AuditHolders.Single();
                return LocalizableStrings.SelectAuditHoldersInstructionsForSingleDepartment.FormatUsing(singleDepartment.ShortName,
                    Action.ParentHolder.ShortName);
            }

            return LocalizableStrings.SelectAuditHoldersInstructionsForMultipleDepartments;
        }

        private void OnClick(Holder holder, ISelectable selectable)
        {
            // Flips the row and mirrors the change in selectedHolders, so the context menu shows
            // while at least one row is selected.
            selectable.IsSelected = !selectable.IsSelected;

            if (selectable.IsSelected)
            {
                selectedHolders.Add(holder);
            }
            else
            {
                selectedHolders.Remove(holder);
            }

            RefreshAdapter();
        }

        private void DeselectAll()
        {
            selectedHolders.Clear();
            Adapter.DeselectAll();
            RefreshAdapter();
        }

        private Task DeleteSelected()
        {
            // Except builds a new list without the selected holders, and without duplicates, and
            // replaces the action's list instead of editing it in place.
            Action.AuditHolders = Action.AuditHolders.Except(selectedHolders).ToList();
            SaveCrashRecovery(AppData.CurrentAction as PersistedAction); //Save crash recovery just in case the app crashes before they finish selecting a holder
            // Clearing the selection afterwards hides the context menu and redraws the shorter
            // list.
            DeselectAll();
            return Task.CompletedTask;
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            RefreshAdapter();
        }

        private void RefreshAdapter()
        {
            // All departments sorts first with key 0, and the rest, with key 1, sort by
            // DisplayName; for example, Produce, All departments and Bakery show as All
            // departments, Bakery, Produce.
            Adapter.AuditHolders = Action.AuditHolders.OrderBy(h => h.TId == Holder.AllDepartmentsHolder.TId ? 0 : 1)
                                         .ThenBy(h => h.DisplayName);
            Adapter.ShowContextMenu = selectedHolders.Any();
            Adapter.Instructions = GetInstructions();
            Validate();
        }

        private async Task AddHolder()
        {
            // Adding is blocked offline: the user gets a failure sound and a toast, and the list
            // stays as it is.
            if (networkStatusProvider.IsOffline)
            {
                Adapter.PlaySound(Sound.ScanFailed);
                Adapter.ShowToast(LocalizableStrings.NetworkConnectionRequiredToChangeAuditCustomers);
                return;
            }

            var result = await navigationProvider.ShowModalAsync<Holder>(Adapter, MobileViews.SelectDepartment, data: Action.ParentHolder);
            
            if (result == null)
            {
                // If they click the back button or hardware back we will receive null, in which case we should do nothing
                return;
            }

            // This check is to prevent them from double-entering the same department
            if (Action.AuditHolders.Contains(result))
            {
                return;
            }

            // After they add a holder, we check to see if they have currently selected a parent holder so we can essentially clear the list
            // If the newly added holder is "All departments", we clear out the list first and add it, otherwise we check to make
            // sure we don't have an "All departments" entry and clear it if we do.
            if (result.TId == Holder.AllDepartmentsHolder.TId && Action.AuditHolders.Any())
            {
                if (!await Adapter.ConfirmAsync(LocalizableStrings.ReplaceExistingCustomerSelectionsTitle, LocalizableStrings.ReplaceExistingCustomerSelectionsMessage, LocalizableStrings.ReplaceExistingCustomerSelectionsYesButton, LocalizableStrings.ReplaceExistingCustomerSelectionsNoButton))
                {
                    return;
                }

                Action.AuditHolders.Clear();
            }

            // Adding any other holder replaces an existing All departments entry, so a list
            // holding only All departments plus Bakery becomes just Bakery; when All departments
            // itself was just added, the list is already empty at this point.
            if (Action.AuditHolders.Any(h => h.TId == Holder.AllDepartmentsHolder.TId))
            {
                Action.AuditHolders.Clear();
            }

            Action.AuditHolders.Add(result);
            // Saves crash recovery after the change, as DeleteSelected does, before redrawing.
            SaveCrashRecovery(null);
            RefreshAdapter();
        }

        private void Validate()
        {
            // Continue is enabled only while at least one holder is chosen.
            Adapter.CanContinue = Action.AuditHolders.HasItems();
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            await base.ValidateNextAsync();

            // Selections that already match the server's audit data proceed. Offline, the
            // controller falls back to the previously saved selections. Online, it refetches the
            // audit info and clears the row selection on success. A failed fetch keeps the user on
            // this screen.
            if (Action.AuditDataFromServerMatchesSelections(Action.ParentHolder, Action.AuditHolders))
            {
                return true;
            }
            
            if (networkStatusProvider.IsOffline)
            {
                return await ProceedWithOriginalSelections();
            }

            if (await Action.TryRetrieveInitialAuditInfo(Adapter))
            {
                DeselectAll();
                return true;
            }

            return false;
        }

        private async Task<bool> ProceedWithOriginalSelections()
        {
            // With no saved holder selections from the server there is nothing to fall back to, so
            // the audit cannot start offline.
            if (Action.CustomerAuditStatusInfo?.HolderSelections == null)
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkConnectionRequiredToRetrieveAuditData, LocalizableStrings.CannotStartAudit);
                return false;
            }
            
            var result = await Adapter.ConfirmAsync(LocalizableStrings.ConfirmContinueWithOriginalSelectionsTitle,
                                             LocalizableStrings.ConfirmContinueWithOriginalSelectionsMessage,
                                             LocalizableStrings.ButtonContinueWithPreviousSelections,
                                             LocalizableStrings.ButtonWaitForConnection);

            // Continue restores the saved selections and proceeds; Wait leaves the user here to
            // retry once connected.
            if (result)
            {
                RestorePreviousHolderSelections();
                return true;
            }
            
            return false;
        }

        private void RestorePreviousHolderSelections()
        {
            // The ids are compared before the restore, so the check reflects the parent holder in
            // use before the saved selections are applied; both sides are nullable ids, so two
            // nulls count as unchanged.
            var parentHolderIdDidChange = Action.ParentHolder?.TId != Action.CustomerAuditStatusInfo.HolderSelections?.ParentHolderId;
            Action.RestoreHolderSelectionsFromServerAuditData();
            // A different parent flags the parent-holder search to be set up again; otherwise only
            // this list needs redrawing.
            if (parentHolderIdDidChange)
            {
                Action.ShouldReinitializeParentHolderSearchSelection = true;
            }
            else
            {
                RefreshAdapter();
            }
        }
    }
}
