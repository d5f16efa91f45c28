/*
 * Builds action objects from workflow configuration. Both Create overloads look up the config for
 * a mobile action and resolve the configured type name by reflection. They then construct that
 * type with the action, the config, an optional persisted state and a geolocation service. The
 * first overload starts a new action with no state and stamps version data, while the second
 * rebuilds an action from a stored ActionState.
 */
using System;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure
{
    public static class ActionFactory
    {
        public static BaseAction Create(Models.MobileAction mobileAction, Interfaces.IGeolocationService geolocationService, ActionSubType? actionSubType = null)
        {
            var actionConfig = GetConfig(mobileAction, actionSubType);
            var type = GetActionType(actionConfig);
            var preferencesManager = IoC.Resolve<Interfaces.IPreferencesManager>();
            // The type must have a constructor taking these four arguments. The as-cast yields
            // null if the created object is not a BaseAction, and in that case no version stamp is
            // applied.
            var action = Activator.CreateInstance(type, mobileAction, actionConfig, null, geolocationService) as BaseAction;
            
            if (action != null)
            {
                action.DataVersion = 2;
                action.AppVersionOnCreate = preferencesManager.AppVersion;
            }
            return action;
        }

        // if a geo service is provided, subquent calls to sync won't need to supply it
        public static PersistedAction Create(ActionState state, Interfaces.IGeolocationService geolocationService = null)
        {
            var mobileAction = state.MobileAction;
            var actionConfig = GetConfig(state.MobileAction, state.SubType);
            
            var type = GetActionType(actionConfig);

            // A NoOpGeolocationService stands in when none is given, so the rebuilt action never
            // receives null for it.
            return Activator.CreateInstance(type, mobileAction, actionConfig, state, geolocationService ?? new NoOpGeolocationService()) as PersistedAction;
        }

        private static Type GetActionType(ActionConfig actionConfig)
        {
            // Type.GetType returns null for a name it cannot resolve, and that case is turned into
            // an InvalidActionException.
            var type = Type.GetType(actionConfig.ActionType);
            if (type == null)
            {
                throw new Exceptions.InvalidActionException("Workflow misconfigured: action type not recognized");
            }
            return type;
        }

        private static ActionConfig GetConfig(Models.MobileAction mobileAction, ActionSubType? actionSubType)
        {
            // Every id in the generic range shares the one configuration stored under 50000; other
            // ids look up their own.
            var mobileActionId = MobileActionId.IsGenericActionRange(mobileAction.TId) ? 50000 : mobileAction.TId;
            var actionConfig = IoC.Resolve<IWorkflowRepository>().GetWorkflowConfigFor(mobileActionId, actionSubType);
            
            if (actionConfig == null)
            {
                throw new Exceptions.InvalidActionException("mobileAction not recognized");
            }
            return actionConfig;
        }
    }
}
