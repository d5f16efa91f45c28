using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Exceptions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Extensions;
using Microsoft.Maui.ApplicationModel;

namespace TelviNix.Mobile.Infrastructure
{
    /// <summary>
    /// Moves the current action through its workflow steps, saving progress for crash recovery
    /// along the way.
    /// </summary>
    public static class WorkflowNavigation
    {
        /// <summary>
        /// Starts a new action, either fresh or pre-filled from a transfer request handed over by
        /// another action.
        /// </summary>
        public static async Task NavigateToFirst(IHomeAdapter home, MobileAction mobileAction, TransferActionRequest request, IGeolocationService geolocationService)
        {
            // Build the appropriate action
            var action = ActionFactory.Create(mobileAction, geolocationService, request?.ActionSubType);

            // Find the first step that we can navigate to
            WorkflowStep firstStep = action.WorkflowSteps.FirstOrDefault(action.CanNavigateTo);

            // Pre-fill the action with any transfer data
            if (request != null)
            {
                // Transfer data can change which steps are navigable, so the first step is looked
                // up again afterwards.
                await SetTransferData(request, action);
                firstStep = action.WorkflowSteps.FirstOrDefault(action.CanNavigateTo);

                // Does the transfer request have a specific view to start on?
                if (request.StartingView != null)
                {
                    // A StartingView overrides the navigable check; if no step has that view,
                    // firstStep becomes null and the throw below fires.
                    firstStep = action.WorkflowSteps.FirstOrDefault(ws => ws.View == request.StartingView);
                }
            }

            // Safety net in case something filtered or changed the state of the workflow such that we
            // have no steps we can navigate to.
            if (firstStep == null)
            {
                throw new InvalidActionException("Workflow for {0} does not have any valid steps defined".FormatUsing(action.ActionName)); //Workflow Error
            }

            // Must be set before the crash recovery save so the saved record resumes at this step.
            action.CurrentStep = firstStep;

            action.Started = DateTime.UtcNow;

            // Store a record of this action to the hard drive in case the app crashes before the action
            // is completed (asset doesn't get associated, etc.)
            if (request != null)
            {
                var actionManager = new ActionManager();
                // If the action is not a PersistedAction, null is passed and nothing
                // action-specific is saved.
                actionManager.SaveActionForCrashRecovery(action as PersistedAction, null, null);
            }

            AddPersistentAppDataToAction(action);

            await StartAction(home, action, geolocationService);
        }

        private static async Task SetTransferData(TransferActionRequest request, BaseAction action)
        {
            // Sets IsTransfer before anything else so the handlers below see the action as
            // transferred.
            action.IsTransfer = true;
            if (request.Assets.HasItems())
            {
                action.HandleTransferredAssets(request.Assets);
                action.HasTransferredAssets = true;
            }

            if (request.Trip != null)
            {
                if (action is LoadTruckAction loadTruckAction)
                {
                    var backgroundSaveController = new BackgroundSaveController();
                    // Pending background saves are pushed before the trip and truck are set on a
                    // load truck action.
                    await backgroundSaveController.PushToServer(false);
                    loadTruckAction.SetTripAndTruck(request.Trip);
                }
            }

            if (request.LotNumber.TagValueOrDefault().HasValue())
            {
                action.SetActionData(ActionDataType.LotNumber, request.LotNumber);
            }

            if (request.ProductLot.HasValue())
            {
                action.SetActionData("Fill_ProductLot", request.ProductLot);
            }

            if (request.PreviousAssetFamily != null)
            {
                action.SetActionData("Fill_TransferredAssetFamily", request.PreviousAssetFamily);
            }

            if (request.PreviousRack != null)
            {
                action.SetActionData("Fill_TransferredRack", request.PreviousRack);
            }

            if (action is ReserveAssetsAction reserveAssetsAction)
            {
                reserveAssetsAction.SelectedLocation = request.ReserveLocation;
                reserveAssetsAction.TripNumber = request.Trip?.TripNumber;
            }

            if (action is MaintenanceWithKeyFieldsAction maintenanceAction)
            {
                var maintenanceActionDecorator = new MaintenanceActionDecorator(maintenanceAction);
                maintenanceActionDecorator.MaintenanceType = request.MaintenanceType;
                maintenanceActionDecorator.Location = request.Location;
                if (request.Holder != null)
                {
                    maintenanceActionDecorator.Holder = request.Holder;
                    maintenanceActionDecorator.KeyedInHolder = request.KeyedInHolder;
                }
            }

            if (request.PurchaseOrder.HasValue())
            {
                action.SetActionData(ActionDataType.PurchaseOrder, request.PurchaseOrder);
            }

            // These keys are written even when the request values are null, overwriting any
            // defaults the action had.
            action.SetActionData(ActionDataType.Ownership, request.Ownership);
            action.SetActionData(ActionDataType.ProductCode, request.ProductCode);
            action.SetActionData(ActionDataType.AssetFamily, request.AssetFamily);
            action.SetActionData(ActionDataType.InitialTag, request.InitialTag);
            action.SetActionData(ActionDataType.TransferredOwnership, request.Ownership);
            action.SetActionData(ActionDataType.TransferredAssetFamily, request.AssetFamily);
            if (action is AddNewAction addNewAction)
            {
                if (request.AdditionalCustomAssetInfo.HasItems())
                {
                    foreach (var kvp in request.AdditionalCustomAssetInfo)
                    {
                        addNewAction.AdditionalCustomAssetInfoFields.Add(kvp.Key, kvp.Value);
                    }
                }

            }

            if (action is AnalyzeAction analyzeAction)
            {
                analyzeAction.SelectedAnalysisMethod = request.SelectedAnalysisMethod;
                analyzeAction.LotNumber = request.LotNumber;
            }

            if (request.DynamicFormFields.HasItems())
            {
                //Renewal period is a special one handled by the renewed action decorator
                foreach (var formField in request.DynamicFormFields.Where(dff => dff.Key != 5000030))
                {
                    // Add throws if the action already holds the same field key.
                    action.State.DynamicFormFields.Add(formField.Key, formField.Value);
                }
            }

            action.TemporaryTypeTagScanned = request.TemporaryTypeTagScanned;

            if (action is PackAction packAction)
            {
                if (request.SelectedOldAssetForMerge != null)
                {
                    if (request.SelectedAsset != null)
                    {
                        // we have already packed the child, just copy the current quantity over
                        packAction.SelectedAsset = request.SelectedAsset;
                        // Custom asset info field 9 of the old asset supplies the quantity; an
                        // empty value leaves the action's quantity unchanged.
                        var prevQuantity = request.SelectedOldAssetForMerge.GetCustomAssetInfoValueFor(9);
                        if (prevQuantity.HasValue())
                        {
                            packAction.ContainedAssetQuantity = prevQuantity;
                        }
                    }
                    else
                    {
                        // this pack never got packed into the parent, store the old asset so we don't scan it again in the pack step
                        packAction.SelectedAsset = request.SelectedOldAssetForMerge;
                    }
                }
            }

            if (action is BaseAddNewAction baseAddNewAction)
            {
                //only relevant for rentals, store the old values for swapping later
                if (request.SelectedOldAssetForMerge != null)
                {
                    baseAddNewAction.SelectedOldAssetForMerge = request.SelectedOldAssetForMerge;
                }
                if (request.ScannedTemporaryTagValue.HasValue())
                {
                    baseAddNewAction.ScannedTemporaryTagValue = request.ScannedTemporaryTagValue;
                }
            }

            if (action is KeyFieldAction keyFieldAction)
            {
                if (request.SerialNumber.HasValue())
                {
                    keyFieldAction.CurrentSerialNumber = request.SerialNumber;
                }
                if (request.CurrentTag != null)
                {
                    keyFieldAction.CurrentTag = request.CurrentTag;
                }
                if (request.KeyFields.HasItems())
                {
                    foreach (var keyField in request.KeyFields)
                    {
                        // The indexer overwrites existing key fields instead of throwing on
                        // duplicates.
                        keyFieldAction.KeyFields[keyField.Key] = keyField.Value;
                    }
                }
            }

            action.ParentActionId = request.ParentActionId;

            // apply immediate sync to any action that would produce a synced action
            action.ApplyIfImplements<PersistedAction>(pa => { pa.PreferImmediateSync = request.SyncImmediately; });
        }

        /// <summary>
        /// Rebuilds a saved action and resumes it at the step where it stopped.
        /// </summary>
        public static async Task ResumeUnfinishedAction(IHomeAdapter home, UnfinishedAction unfinishedAction, IGeolocationService geolocationService)
        {
            var action = ActionFactory.Create(unfinishedAction.ActionState, geolocationService);

            // Add anything that might have been stripped off to the action before navigating
            // Note: this has to happen before we set the current step since most steps are data-driven and
            // rely on action.Assets, etc. to populate themselves upon load.
            if (unfinishedAction.UnsavedAssets != null && unfinishedAction.UnsavedAssets.Any())
            {
                // Union removes duplicates, so assets already on the action are not added twice.
                var newAssets = action.Assets.Union(unfinishedAction.UnsavedAssets);
                action.SetAssets(newAssets);

            }
            if (unfinishedAction.UnsavedContainers != null && unfinishedAction.UnsavedContainers.Any())
            {
                var newContainers = action.Containers.Union(unfinishedAction.UnsavedContainers);
                action.SetContainers(newContainers);
            }

            if (action is IOrderItemAction items && unfinishedAction.UnsavedOrderItems != null)
            {
                (action as IOrderItemAction).OrderItems = unfinishedAction.UnsavedOrderItems.ToList();
            }

            // Strip the action state at the point where we want to resume
            WorkflowStep nextStep = action.WorkflowSteps.FirstOrDefault(
                ws =>
                {
                    // Both the view and the dynamic form must match, since several steps can share
                    // one view. With no match it falls back to the first navigable step; First
                    // throws if there is none.
                    return ws.View == unfinishedAction.CurrentView && Equals(ws.DynamicForm, unfinishedAction.CurrentDynamicForm);
                }) ?? action.WorkflowSteps.First(action.CanNavigateTo);

            action.CurrentStep = nextStep;

            // Any results from any child actions that were pending at the time we saved?
            var childResult = AppData.PopLastActionResult();
            if (childResult != null)
            {
                action.PushChildActionResult(childResult);
            }

            await StartAction(home, action, geolocationService);
        }

        /// <summary>
        /// Advances to the next navigable step, or finishes the action when there is none.
        /// </summary>
        public static void NavigateToNext(IActionAdapter currentAdapter)
        {
            if (currentAdapter?.Action == null) { return; }

            WorkflowStep currentStep = currentAdapter.Action.CurrentStep;

            // If the current step doesn't allow data capture results from the last view are
            // transferred to the next step (which may be another view in the same action)
            WorkflowStep nextStep = null;
            int currentIndex = currentAdapter.Action.WorkflowSteps.IndexOf(currentStep);
            // An IndexOf of -1 (step not found) is not the last step, so the search starts at
            // index 0.
            bool atLastStep = currentIndex >= currentAdapter.Action.WorkflowSteps.Count - 1;
            if (!atLastStep)
            {
                for (int i = currentIndex + 1; i < currentAdapter.Action.WorkflowSteps.Count; i++)
                {
                    if (currentAdapter.Action.CanNavigateTo(currentAdapter.Action.WorkflowSteps[i]))
                    {
                        nextStep = currentAdapter.Action.WorkflowSteps[i];
                        break;
                    }
                }
            }

            // Finishing clears CurrentAction before the navigation provider closes the action.
            if (atLastStep || nextStep == null) // action is complete
            {
                AppData.CurrentAction = null;

                IoC.Resolve<INavigationProvider>().FinishAction(currentAdapter);
            }
            else
            {
                // We successfully completed this view, dump it to the hard drive as a backup in case
                // we crash while we find the server/wait for a response. Otherwise the data would be lost
                var actionManager = new ActionManager();
                actionManager.SaveActionForCrashRecovery(currentAdapter.Action as PersistedAction, null, null);

                // The crash save above still holds the old step, so recovery reopens the step that
                // was just completed.
                currentAdapter.Action.CurrentStep = nextStep;

                GoTo(currentAdapter, nextStep); // navigate to the next step
            }
        }

        private static void GoTo(IActionAdapter currentAdapter, WorkflowStep nextStep)
        {
            var nav = IoC.Resolve<INavigationProvider>();
            // Dynamic form steps need the form and its display index passed along; plain steps go
            // by view alone.
            if (nextStep.IsDynamicForm)
            {
                nav.GoTo(
                    currentAdapter,
                    nextStep.View,
                    new DynamicFormOptions
                    {
                        ReferenceView = nextStep.ReferenceView,
                        Form = nextStep.DynamicForm,
                        DisplayIndex = nextStep.DynamicForm.DisplayIndex
                    },
                    null);
            }
            else
            {
                nav.GoTo(currentAdapter, nextStep.View, null, null);
            }
        }

        /// <summary>
        /// Moves back to the previous navigable step, or cancels the action when there is none.
        /// </summary>
        public static void NavigateToPrevious(IActionAdapter currentAdapter)
        {
            if (currentAdapter?.Action == null) { return; }

            // Save progress in case of a crash
            var actionManager = new ActionManager();
            // The save happens before the step changes, so recovery reopens the step being left.
            actionManager.SaveActionForCrashRecovery(currentAdapter.Action as PersistedAction, null, null);

            WorkflowStep currentStep = currentAdapter.Action.CurrentStep;

            WorkflowStep nextStep = null;
            int currentIndex = currentAdapter.Action.WorkflowSteps.IndexOf(currentStep);
            // A step not found (IndexOf -1) is not the first step, but the loop then finds nothing
            // and the action is cancelled.
            bool atFirstStep = currentIndex == 0;
            if (!atFirstStep)
            {
                for (int i = currentIndex - 1; i >= 0; i--)
                {
                    if (currentAdapter.Action.CanNavigateTo(currentAdapter.Action.WorkflowSteps[i]))
                    {
                        nextStep = currentAdapter.Action.WorkflowSteps[i];
                        break;
                    }
                }
            }

            if (atFirstStep || nextStep == null)
            {
                CancelAction(currentAdapter);
            }
            else
            {
                currentAdapter.Action.CurrentStep = nextStep;
                GoTo(currentAdapter, nextStep);
                // The new view is opened first, then the current view is closed, and the adapter
                // is kept.
                IoC.Resolve<INavigationProvider>().FinishCurrentActionView(currentAdapter); // we're going to reuse the same adapter
            }
        }

        public static void CancelAction(IActionAdapter currentAdapter)
        {
            if (currentAdapter == null) { return; }

            //We've cancelled so, make sure that we don't do any crash recovery for that.
            var crashRecoveryCache = IoC.Resolve<CrashRecoveryCache>();
            // Every crash recovery record is deleted, not just this action's, so nothing reopens a
            // cancelled action.
            crashRecoveryCache.DeleteAll();
            // OnCancelled runs before CurrentAction is cleared, while it can still be reached.
            AppData.CurrentAction?.OnCancelled();

            AppData.CurrentAction = null;
            IoC.Resolve<INavigationProvider>().FinishAction(currentAdapter);
        }

        private static async Task StartAction(IHomeAdapter home, BaseAction action, IGeolocationService geolocationService)
        {
            AppData.CurrentAction = action;
            // A result left from an earlier action is cleared so it is not handed to this one.
            AppData.ClearLastActionResult();
            if (!action.IsGeolocationDisabled)
            {
                var locationStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                // Geolocation is started unless the permission status is Disabled, so statuses
                // like Denied or Unknown still try to start it.
                if (locationStatus != PermissionStatus.Disabled)
                {
                    await geolocationService.StartAsync();
                }
            }
            IoC.Resolve<INavigationProvider>().StartAction(home, action.CurrentStep, action);
        }

        private static void AddPersistentAppDataToAction(BaseAction action)
        {
            if (action is ReserveAssetsAction reserveAssetsAction)
            {
                var appData = IoC.Resolve<AppData>();
                reserveAssetsAction.ModifiedTripOrders = appData.Get<System.Collections.Generic.List<ModifiedTripOrder>>("ModifiedTripOrders");
            }
        }
    }
}
