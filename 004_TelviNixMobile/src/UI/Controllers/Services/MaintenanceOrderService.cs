/*
 * Completes a maintenance work order from the UI. When saving is disabled, the user must first
 * confirm. The message warns separately when the action holds assets or hard goods. When saving is
 * enabled, the action is saved first, and a failed save is tracked, shown as an error and ends the
 * call without completing. Completion builds a separate completion action that carries the order
 * and holder and stores it. Only after a successful store does it leave the workflow.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Services;

public static class MaintenanceOrderService
{
    public static async Task CompleteOrder(
        IActionAdapter adapter,
        MaintenanceWorkOrderAction action,
        ServerConfiguration serverConfig,
        IPreferencesManager preferencesManager,
        IEventTracker eventTracker,
        IGeolocationService geolocationService,
        bool saveEnabled)
    {
        if (!saveEnabled)
        {
            var message = action.Assets.HasItems() || action.HardGoods.HasItems() ? LocalizableStrings.CompleteMaintenanceOrderItemsNotSavedMessage : LocalizableStrings.CompleteMaintenanceOrderMessage;
            var confirmationResult = await adapter.ConfirmAsync(
                LocalizableStrings.CompleteMaintenanceOrderTitle,
                message, LocalizableStrings.Yes, LocalizableStrings.No);

            // Declining ends the call with nothing saved or stored.
            if (confirmationResult == false)
            {
                return;
            }
        }

        if (saveEnabled)
        {
            try
            {
                // The save uses the configuration passed in, while the store below reads the
                // server configuration from preferences.
                await action.SaveAsync(serverConfig);
            }
            catch (Exception e)
            {
                eventTracker.TrackException(e);
                await adapter.ShowErrorMessageAsync(LocalizableStrings.CompleteMaintenanceOrderSaveError, LocalizableStrings.CompleteMaintenanceOrderTitle);
                return;
            }
        }

        try
        {
            // The completion action gets a fresh state holding the same mobile action, plus the
            // geolocation service.
            var completeAction = new CompleteMaintenanceWorkOrderAction(MobileAction.CompleteMaintenanceOrderAction, null, new ActionState { MobileAction = MobileAction.CompleteMaintenanceOrderAction }, geolocationService);
            completeAction.Order = action.Order;
            completeAction.Holder = action.Holder;
            await completeAction.Store(preferencesManager.AuthenticationSession, preferencesManager.ServerConfig);

            // This is reached only if Store did not throw, so a failed store leaves the user in
            // the workflow.
            WorkflowNavigation.CancelAction(adapter);
        }
        catch (Exception e)
        {
            // A store failure shows only a toast, unlike the save failure above, which shows an
            // error message.
            adapter.ShowToast(LocalizableStrings.CompleteMaintenanceOrderError);
            eventTracker.TrackException(e);
        }
    }
}
