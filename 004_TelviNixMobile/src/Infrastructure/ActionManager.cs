using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.Infrastructure
{
    /// <summary>
    /// Keeps completed actions on the device until they reach the server: queues them locally or in
    /// the deferred cache, pushes the queued ones, forwards failed ones to support, and saves the
    /// action in progress for crash recovery.
    /// </summary>
    public class ActionManager
    {
        /// <summary>
        /// Static, so every instance sees a push or support upload in progress.
        /// </summary>
        private static bool isSyncRunning;

        /// <summary>
        /// Outcome of a push: ItemsSynced counts the actions that reached the server or support.
        /// </summary>
        public class SyncResult
        {
            public bool Success { get; set; } = true;
            public int ItemsSynced { get; set; }
            public SyncErrorType ErrorType { get; set; } = SyncErrorType.None;
        }

        private static ActionCache ActionCache => IoC.Resolve<ActionCache>();

        private static DeferredActionCache DeferredActionCache => IoC.Resolve<DeferredActionCache>();

        private static IPreferencesManager PreferencesManager => IoC.Resolve<IPreferencesManager>();

        /// <summary>
        /// Queued actions of the signed-in user on the current server; 0 when nobody is signed in.
        /// </summary>
        public static int UnpushedActionCountForCurrentUser
        {
            get
            {
                var session = PreferencesManager.AuthenticationSession;
                return session == null ? 0 : ActionCache.GetByUser(session.UserId, PreferencesManager.ServerConfig.BaseUrl).Count();
            }
        }

        public static int UnpushedActionCountForAllUsers => ActionCache.Load().Count();

        public static int DeferredActionCountForAllUsers => DeferredActionCache.Load().Count();

        /// <summary>
        /// True while queued actions are pushed, or failed ones are sent to support.
        /// </summary>
        public static bool IsSyncRunning() => isSyncRunning || SendToSupportController.IsRunning;

        /// <summary>
        /// An action that defers its sync goes to the deferred cache, any other to the queue that
        /// SaveToServerAsync pushes.
        /// </summary>
        public void SaveActionLocally(PersistedAction action)
        {
            if (action.ShouldDeferSync)
                DeferredActionCache.Add(action.State);
            else
                ActionCache.Add(action.State);
        }

        /// <summary>
        /// Removes the stored file that the action was loaded from; an action never stored there is
        /// left alone.
        /// </summary>
        public void DeleteActionFromDeferredCache(PersistedAction action)
        {
            if (action.State.StoredPath.HasValue())
                DeferredActionCache.Delete(action.State.StoredPath);
        }

        /// <summary>
        /// Sends on, as timed out, the signed-in user's deferred actions (deliveries to be signed later) that were
        /// finished the device config's MinutesToWaitBeforeSyncingDeferredRecords ago or longer, so that they are
        /// pushed with the queued ones; with a wait under one minute they stay until the user releases them.
        /// </summary>
        public async Task ReleaseTimedOutDeferredActionsAsync()
        {
            var session = PreferencesManager.AuthenticationSession;
            var deviceConfig = session == null ? null : IoC.Resolve<IDeviceConfigManager>().Current;
            if (deviceConfig == null || deviceConfig.ClientRequiresUserInputToReleaseDeferredRecords)
                return;

            var serverConfig = PreferencesManager.ServerConfig;
            var timedOut = DeferredActionCache.GetByUser(session.UserId, serverConfig.BaseUrl)
                .Where(s => (DateTime.UtcNow - s.Finished).TotalMinutes >= deviceConfig.MinutesToWaitBeforeSyncingDeferredRecords).ToList();
            foreach (var state in timedOut)
                await ActionFactory.Create(state).ReleaseDeferred(session, serverConfig, timedOut: true);
        }

        /// <summary>
        /// Keeps the action, the step it is on and the entries not yet added to it, so it can be
        /// resumed after a crash; each save replaces the previous one.
        /// </summary>
        public void SaveActionForCrashRecovery(PersistedAction action, IEnumerable<AssetEntry> unsavedAssets = null, IEnumerable<OrderItem> unsavedOrderItems = null)
        {
            if (action == null)
                return;

            IoC.Resolve<CrashRecoveryCache>().Add(new UnfinishedAction
            {
                DataVersion = UnfinishedAction.CurrentDataVersion,
                ActionState = action.State,
                CurrentView = action.CurrentStep?.View ?? default,
                CurrentDynamicForm = action.CurrentStep?.DynamicForm,
                UnsavedAssets = unsavedAssets?.ToList(),
                UnsavedOrderItems = unsavedOrderItems?.ToList()
            });
        }

        /// <summary>
        /// Sends the signed-in user's queued actions to the server, oldest first, removing each one
        /// that is saved. A failure is counted on the action and the next one is tried; an expired
        /// sign-in stops the push. The callback gets (actions saved, actions queued).
        /// </summary>
        public async Task<SyncResult> SaveToServerAsync(Action<int, int> onProgress)
        {
            var result = new SyncResult();
            var session = PreferencesManager.AuthenticationSession;
            if (session == null)
                return result;

            var serverConfig = PreferencesManager.ServerConfig;
            var states = ActionCache.GetByUser(session.UserId, serverConfig.BaseUrl).ToList();
            var eventTracker = IoC.Resolve<IEventTracker>();

            isSyncRunning = true;
            try
            {
                foreach (var state in states)
                {
                    try
                    {
                        var action = ActionFactory.Create(state);
                        await action.SaveAsync(serverConfig);
                        ActionCache.Delete(state.StoredPath);
                        result.ItemsSynced++;
                        onProgress?.Invoke(result.ItemsSynced, states.Count);
                    }
                    catch (WebServiceException ex)
                    {
                        result.Success = false;
                        state.WebServiceSaveErrorCount++;
                        state.WebServiceSaveErrors.Add(ex.Message);
                        ActionCache.Update(state);

                        if (ex.IndicatesUserExpired())
                        {
                            result.ErrorType = SyncErrorType.Unauthorized;
                            break;
                        }

                        result.ErrorType = SyncErrorType.Other;
                    }
                    catch (Exception ex)
                    {
                        result.Success = false;
                        result.ErrorType = SyncErrorType.Other;
                        state.UnexpectedSaveFailureCount++;
                        state.UnexpectedSaveErrors.Add(ex.Message);
                        ActionCache.Update(state);
                        eventTracker.TrackException(ex);
                    }
                }
            }
            finally
            {
                isSyncRunning = false;
            }

            return result;
        }

        /// <summary>
        /// Sends the queued actions that keep failing to support; each one sent leaves the queue.
        /// The callback gets (actions sent, actions to send).
        /// </summary>
        public async Task<SyncResult> SendFailedRecordsToSupportAsync(Action<int, int> onProgress)
        {
            var result = new SyncResult();
            var session = PreferencesManager.AuthenticationSession;
            if (session == null)
                return result;

            var items = ActionCache.MapFailedRecordsToInvalidItems(session.UserId, PreferencesManager.ServerConfig.BaseUrl).ToList();
            if (items.None())
                return result;

            isSyncRunning = true;
            try
            {
                var pushResult = await SupportItemPushService.Create(new ProgressStatus
                {
                    TotalItems = items.Count,
                    ProgressCallBack = onProgress
                }).Push(items);

                result.Success = pushResult.Success;
                result.ErrorType = pushResult.ErrorType;
                result.ItemsSynced = pushResult.ItemCount;
            }
            finally
            {
                isSyncRunning = false;
            }

            return result;
        }
    }
}
