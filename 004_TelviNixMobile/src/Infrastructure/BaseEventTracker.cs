/*
 * Base for the app's telemetry trackers. It stores the managers needed to describe the current
 * user and device, and leaves every tracking call abstract for a concrete backend. Its helpers
 * build the tag dictionary attached to events, merge caller diagnostic data over those tags, and
 * assemble text attachments holding user details and any pending crash recovery action. Subclasses
 * call these helpers when they report events, exceptions or transactions.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;

namespace TelviNix.Mobile.Infrastructure;

public abstract class BaseEventTracker : IEventTracker
{
    private readonly IPropertiesReader propertiesReader;
    private readonly IPreferencesManager preferencesManager;
    private readonly IDatabaseManager databaseManager;
    private readonly IDeviceConfigManager deviceConfigManager;
    private readonly SettingsRepository settingsRepository;

    protected BaseEventTracker(
        IPropertiesReader propertiesReader,
        IPreferencesManager preferencesManager,
        IDatabaseManager databaseManager,
        IDeviceConfigManager deviceConfigManager,
        SettingsRepository settingsRepository)
    {
        this.propertiesReader = propertiesReader;
        this.preferencesManager = preferencesManager;
        this.databaseManager = databaseManager;
        this.deviceConfigManager = deviceConfigManager;
        this.settingsRepository = settingsRepository;
    }
    
    public abstract void Initialize();
    public abstract void SetUsername(string username);
     public abstract void SetEnvironment(string environment);
     public abstract void UpdateSamplingRate();
    public abstract void TrackEvent(string eventName, string propertyKey = null, string propertyValue = null);
    public abstract void TrackException(Exception ex, Dictionary<string, string> diagnosticData = null);
    public abstract void StartTransactionTrace(string transactionName, string operationName, Dictionary<string, string> diagnosticData = null);
    public abstract void FinishTransactionTrace();
    public abstract object StartChildTransactionEvent(string eventName);
    public abstract void FinishChildTransactionEvent(object transactionEvent);

    /// <summary>
    /// Builds tags from the signed-in session, the device config and one optional caller pair,
    /// reading the device config only when DatabasesInstalled is true. Example: user 42 with
    /// username "jdoe" and voice entry on gives UserId=42, Username=jdoe, AppAbbrev if set,
    /// VoiceEntryEnabled=True, plus the two voice preference flags.
    /// </summary>
    protected IDictionary<string, string> GetProperties(string propertyKey, string propertyValue)
    {
        var properties = new Dictionary<string, string>();
        var authenticationSession = preferencesManager.AuthenticationSession;
        if (authenticationSession != null)
        {
            properties.Add("UserId", authenticationSession.UserId.ToString());
            if (authenticationSession.Username.HasValue())
            {
                properties.Add("Username", authenticationSession.Username);
            }
        }

        var appAbbrev = databaseManager.DatabasesInstalled ? deviceConfigManager.Current?.AppAbbrev : null;
        if (appAbbrev.HasValue())
        {
            properties.Add("AppAbbrev", appAbbrev);
        }
        
        // The pair is added only when both key and value are non-empty. A key equal to one already
        // added, such as UserId, makes Dictionary.Add throw ArgumentException.
        if (propertyKey.HasValue() && propertyValue.HasValue())
        {
            properties.Add(propertyKey, propertyValue);
        }

        if (databaseManager.DatabasesInstalled && deviceConfigManager.Current != null)
        {
            var voiceEntryOn = deviceConfigManager.Current.IsDeviceVoiceEntryEnabled;
            properties.Add("VoiceEntryEnabled", voiceEntryOn.ToString());
            // The two voice preference flags appear only when voice entry is on. If they are
            // absent, either voice entry was off or the database or device config was unavailable.
            if (voiceEntryOn)
            {
                properties.Add("VoiceEntryMicAutoEnabled", preferencesManager.IsVoiceEntryMicAutoEnabled.ToString());
                properties.Add("VoiceEntryFieldAutoAdvanceEnabled", preferencesManager.AutoAdvanceToNextFieldVoiceEntry.ToString());
            }
        }
        return properties;
    }

    /// <summary>
    /// Caller diagnostics win on key clashes. Example: diagnosticData {UserId: "x", Screen: "Home"}
    /// changes the UserId tag to "x" and appends Screen.
    /// </summary>
    protected IDictionary<string, string> GetProperties(Dictionary<string, string> diagnosticData = null)
    {
        var properties = GetProperties(null, null);
        if (diagnosticData != null)
        {
            foreach (var pair in diagnosticData)
            {
                if (properties.ContainsKey(pair.Key))
                {
                    properties[pair.Key] = pair.Value;
                }
                else
                {
                    properties.Add(pair.Key, pair.Value);
                }
            }
        }
        return properties;
    }

    /// <summary>
    /// Maps attachment file names to text content. Returns an empty dictionary when there is no
    /// session, no AppAbbrev and no pending crash recovery entry.
    /// </summary>
    protected Dictionary<string, string> GetAttachments()
    {
        var attachments = new Dictionary<string, string>();
        var userDetails = GetUserDetails();
        if (userDetails.HasValue())
        {
            attachments.Add("userDetails.txt", userDetails);
        }

        // SingleOrDefault returns null for an empty cache and throws InvalidOperationException if
        // the cache holds more than one entry.
        var unfinishedAction = IoC.Resolve<CrashRecoveryCache>().Load().SingleOrDefault();
        if (unfinishedAction != null)
        {
            attachments.Add("crashRecovery.json", unfinishedAction.ToJson());
        }

        return attachments;
    }

    /// <summary>
    /// Builds a plain-text, newline-separated summary in which the Truck and InventoryLocation ids
    /// print empty when those are null. The session block ends with a newline, so the AppAbbrev
    /// line starts on its own line. Returns an empty string when neither source is available, and
    /// GetAttachments then skips it.
    /// </summary>
    private string GetUserDetails()
    {
        var userDetails = "";
        var authenticationSession = preferencesManager.AuthenticationSession;
        if (authenticationSession != null)
        {
            userDetails +=
                $"UserId: {authenticationSession.UserId}" +
                $"\nUsername: {authenticationSession.Username}" +
                $"\nName: {authenticationSession.FirstName} {authenticationSession.LastName}" +
                $"\nDefaultLocationTId: {authenticationSession.DefaultLocationTId}" +
                $"\nTruckId: {authenticationSession.Truck?.TId}" +
                $"\nInventoryLocationId: {authenticationSession.InventoryLocation?.TId}\n";
        }

        var appAbbrev = databaseManager.DatabasesInstalled ? deviceConfigManager.Current.AppAbbrev : null;
        if (appAbbrev.HasValue())
        {
            userDetails += $"AppAbbrev: " + appAbbrev;
        }

        return userDetails;
    }
}
