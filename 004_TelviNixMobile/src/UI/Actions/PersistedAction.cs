/*
 * Base for actions that are sent to the server or kept on the device once completed. OnCompleted
 * runs the base completion and then Store. Store first lets BeforeSave add extra form field
 * values, then stamps the finish time, user and server settings on State. It then either tries
 * SaveAsync at once or queues the action through ActionManager. Each path pushes one result to
 * AppData, clears the API key and empties the crash recovery cache. ReleaseDeferred reruns Store
 * for an action that was held back, then drops it from the deferred cache.
 */
using System.Net;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions;

public abstract class PersistedAction : BaseAction, IPersistedAction
{
    /// <summary>
    /// Key under which PreferImmediateSync is kept in the action data, so the choice travels with
    /// the action state.
    /// </summary>
    private const string PreferImmediateSyncStateKey = "PersistedAction_PreferImmediateSync";
    /// <summary>
    /// Form field id used to hold the voice entry metrics JSON; if the repository has no field for
    /// this id, nothing is added.
    /// </summary>
    private const int VoiceEntryMetricsFieldId = 5000029;
    private const int TransferActionIndicatorFieldId = 5000030;
    private readonly ActionManager actionManager = new();
    private readonly CrashRecoveryCache crashRecoveryCache;
    /// <summary>
    /// Resolved only on first use, which happens only after AddVoiceEntryFormData or
    /// AddIsTransferActionFormData passes its early checks.
    /// </summary>
    private readonly Lazy<IFormFieldRepository> lazyFormFieldRepository = new(IoC.Resolve<IFormFieldRepository>);
    private readonly ILogger logger;
    private readonly IEventTracker eventTracker;
    private readonly INetworkStatusProvider networkStatusProvider;
    private readonly IPreferencesManager preferencesManager;
    private readonly DeviceConfig deviceConfig;

    protected PersistedAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        crashRecoveryCache = IoC.Resolve<CrashRecoveryCache>();
        eventTracker = IoC.Resolve<IEventTracker>();
        logger = IoC.Resolve<ILogger>();
        networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        // Captures the config that is current when the action is built, and it is reused for every
        // later save.
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    private IFormFieldRepository FormFieldRepository => lazyFormFieldRepository.Value;

    public bool IsSaved { get; private set; }
    /// <summary>
    /// Subclasses return true to keep the action out of an immediate sync; Store then saves it
    /// locally even when PreferImmediateSync is set.
    /// </summary>
    public virtual bool ShouldDeferSync => false;
    public bool ExceededDeferredActionTimeout { get; set; }
    public bool PreferImmediateSync
    {
        get => GetActionData<bool>(PreferImmediateSyncStateKey);
        set => SetActionData(PreferImmediateSyncStateKey, value);
    }

    public abstract Task SaveAsync(ServerConfiguration serverConfig);

    /// <summary>
    /// Gives the implementation an opportunity to add to the model before it is saved
    /// </summary>
    public virtual void BeforeSave()
    {
        AddVoiceEntryFormData();
        AddIsTransferActionFormData();
    }

    private void AddVoiceEntryFormData()
    {
        // Metrics are added only when both the detailed logging flag and the device voice entry
        // setting are on.
        if (!IsVoiceEntryDetailedLogsEnabled ||
            !deviceConfig.IsDeviceVoiceEntryEnabled)
            return;

        var field = FormFieldRepository.GetFormFieldFor(VoiceEntryMetricsFieldId);
        if (field == null)
            return;

        // The anonymous object is serialised by ToPlainJson into one string, which becomes the
        // field's value.
        var jsonModel = new
        {
            IsMicEnabled = preferencesManager.IsVoiceEntryMicAutoEnabled,
            AutoEnableMicOnNextInput = preferencesManager.AutoAdvanceToNextFieldVoiceEntry,
            SessionStats = ActionVoiceEntryMetrics
        }.ToPlainJson();

        var value = new DynamicFormFieldValue
        {
            Value = jsonModel,
            HasBeenSet = true,
        };
        var formField = DynamicFormField.Create(
            field,
            value,
            null,
            null,
            null,
            true,
            null,
            null);
        SetDynamicFormFieldValue(formField, false, false);
    }

    private void AddIsTransferActionFormData()
    {
        // Only transfer actions get the indicator field; its value is the string "True" produced
        // by bool.ToString.
        if (!IsTransfer) return;

        var field = FormFieldRepository.GetFormFieldFor(TransferActionIndicatorFieldId);
        if (field == null) return;

        var value = new DynamicFormFieldValue
        {
            Value = true.ToString(),
            HasBeenSet = true,
        };
        var formField = DynamicFormField.Create(
            field,
            value,
            null,
            null,
            null,
            true,
            null,
            null);
        SetDynamicFormFieldValue(formField, false, false);
    }

    /// <summary>
    /// Used when releasing a deferred action awaiting analysis.
    /// </summary>
    public virtual void AfterDeferSync()
    {
    }

    #region UI Properties

    /// <summary>
    /// Store runs on every call; only the completed-action cache step is guarded by the flag.
    /// </summary>
    public override async Task OnCompleted(
        AuthenticationSession authenticationSession, ServerConfiguration serverConfiguration)
    {
        await base.OnCompleted(authenticationSession, serverConfiguration);
        await Store(authenticationSession, serverConfiguration);

        // An action that caches itself once completed (a delivery, for reprinting) does it only once.
        if (!IsCompletedActionCacheSaved)
        {
            BeforeCacheCompletedAction();
            CacheCompletedAction();
            IsCompletedActionCacheSaved = true;
        }
    }

    public override Sound? CompletedSound => Sound.RecordSaveSucceeded;

    public override string CompletedMessage
    {
        get
        {
            // When online, no message is shown (null); when offline, the user is told the record
            // was saved on the device.
            if (!networkStatusProvider.IsOffline)
                return null;

            return LocalizableStrings.RecordSavedLocallyWhenOffline;
        }
    }

    #endregion UI Properties

    /// <summary>
    /// After a successful SaveAsync, this is serialised to JSON and pushed with the success result.
    /// </summary>
    protected object ActionResultData { get; set; }

    public virtual bool RequiresWifiOrPermission => false;

    #region Private members

    public async Task Store(AuthenticationSession authSession, ServerConfiguration serverConfig)
    {
        // BeforeSave runs first so the added form fields are part of the state that gets synced or
        // queued.
        BeforeSave();

        State.Finished = DateTime.UtcNow;
        State.UserId = authSession.UserId;
        State.UserDisplayName = authSession.UserDisplayName;
        State.ServerConfig = serverConfig;
        // The key is cleared before the action is stored locally and after any immediate sync, so
        // a queued action never keeps it while SaveAsync still receives it.
        State.AppVersionOnSave = preferencesManager.AppVersion;

        // For example, PreferImmediateSync true with ShouldDeferSync true gives false, so the
        // action is queued and logged as saved to the deferred action cache.
        var shouldSyncImmediately = PreferImmediateSync && !ShouldDeferSync;

        if (shouldSyncImmediately)
            await TryImmediateSync(serverConfig);
        else
        {
            State.ServerConfig.ApiKey = null;
            actionManager.SaveActionLocally(this);

            AppData.PushLastActionResult(ChildActionResult.Queued(ActionId));

            LogLocalSave();
        }

        // Cleared again after both branches, which covers the successful and timed-out immediate
        // sync paths that do not clear it themselves.
        State.ServerConfig.ApiKey = null;
        crashRecoveryCache.DeleteAll();

        IsSaved = true;
    }

    private void LogLocalSave()
    {
        // A deferred action is reported as deferred even when offline; an online, non-deferred
        // local save only writes a verbose log.
        if (ShouldDeferSync)
        {
            eventTracker.TrackEvent("Saved Action to Deferred Action Cache.");
            return;
        }
        if (networkStatusProvider.IsOffline)
        {
            eventTracker.TrackEvent("Saved Action Offline");
            return;
        }

        logger.Verbose("Saved action locally");
    }

    private async Task TryImmediateSync(ServerConfiguration serverConfig)
    {
        try
        {
            // Any exception from SaveAsync is caught below, so Store still goes on to clear the
            // key and the recovery cache.
            await SaveAsync(serverConfig);

            logger.Verbose("Saved action to the server");
            var actionResultData = ActionResultData.ToJson();
            AppData.PushLastActionResult(ChildActionResult.SyncedSuccessfully(ActionId, actionResultData));
        }
        catch (WebException exception)
        {
            IoC.Resolve<IEventTracker>().TrackException(exception);
            const string TimeoutExceptionMessage = "request timed out";
            // A WebException whose message contains this text counts as a timeout: it is reported
            // as timed out and returns without saving the action locally.
            if (exception.Message.Contains(TimeoutExceptionMessage))
            {
                AppData.PushLastActionResult(ChildActionResult.SyncTimedOut(ActionId));
                logger.Verbose("Timed out saving action to the server");
                return;
            }

            // Other web errors take the same queuing path as any other exception.
            QueueFailedSync(exception);
        }
        catch (Exception exception)
        {
            QueueFailedSync(exception);
        }
    }

    /// <summary>
    /// Records the exception, saves the action locally without its API key, and reports that the
    /// sync failed and the action was queued.
    /// </summary>
    private void QueueFailedSync(Exception exception)
    {
        eventTracker.TrackException(exception);
        State.ServerConfig.ApiKey = null;
        actionManager.SaveActionLocally(this);

        AppData.PushLastActionResult(ChildActionResult.SyncFailedThenQueued(ActionId));

        LogLocalSave();
    }

    /// <summary>
    /// timedOut only sets ExceededDeferredActionTimeout before storing; the deferred cache entry is
    /// deleted after Store returns, once the action has been sent or queued.
    /// </summary>
    public async Task ReleaseDeferred(
        AuthenticationSession authenticationSession, ServerConfiguration serverConfiguration, bool timedOut = false)
    {
        if (timedOut)
            ExceededDeferredActionTimeout = true;

        await Store(authenticationSession, serverConfiguration);

        actionManager.DeleteActionFromDeferredCache(this);
    }

    #endregion Private members
}
