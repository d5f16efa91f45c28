/*
 * Base class for crash-report loggers. Subclasses provide Initialize and SetUsername and can call
 * GetAttachments to collect named text attachments for a report. One attachment holds details of
 * the signed-in session and the device's app abbreviation. The other holds the single pending
 * action from the crash-recovery cache as JSON. DisableAppCenter is true when the app runs locally
 * or when the feature toggle is set.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure;

public abstract class BaseCrashLogger : ICrashLogger
{
  private readonly IPropertiesReader propertiesReader;
  private readonly IPreferencesManager preferencesManager;
  private readonly IDatabaseManager databaseManager;
  private readonly DeviceConfigManager deviceConfigManager;
  private readonly SettingsRepository settingsRepository;

  public abstract void Initialize();
  public abstract void SetUsername(string email);

  protected BaseCrashLogger(IPropertiesReader propertiesReader, IPreferencesManager preferencesManager, IDatabaseManager databaseManager, DeviceConfigManager deviceConfigManager, SettingsRepository settingsRepository)
  {
    this.propertiesReader = propertiesReader;
    this.preferencesManager = preferencesManager;
    this.databaseManager = databaseManager;
    this.deviceConfigManager = deviceConfigManager;
    this.settingsRepository = settingsRepository;
  }

  protected Dictionary<string, string> GetAttachments()
  {
    var attachments = new Dictionary<string, string>();

    var userDetails = GetUserDetails();
    if (userDetails.HasValue())
    {
      attachments.Add("userDetails.txt", userDetails);
    }

    // SingleOrDefault returns null for an empty cache but throws if the cache holds more than one
    // action.
    var unfinishedAction = IoC.Resolve<CrashRecoveryCache>().Load().SingleOrDefault();
    if (unfinishedAction != null)
    {
      attachments.Add("crashRecovery.json", unfinishedAction.ToJson());
    }

    return attachments;
  }

  private string GetUserDetails()
  {
    // Starts empty, so with no session and no app abbreviation the result is an empty string,
    // which GetAttachments checks with HasValue before adding.
    var message = string.Empty;
    var session = preferencesManager.AuthenticationSession;
    if (session != null)
    {
      message += $"UserId: {session.UserId}\n" +
                 $"Username: {session.Username}\n" +
                 $"Name: {session.FirstName} {session.LastName}\n" +
                 $"DefaultLocationTId: {session.DefaultLocationTId}\n" +
                 $"TruckId: {session.Truck?.TId}\n" +
                 $"InventoryLocationId: {session.InventoryLocation?.TId}\n";
    }

    string appAbbrev = null;
    // The device configuration is read only after the databases are installed; before that
    // appAbbrev stays null and its line is left out.
    if (databaseManager.DatabasesInstalled)
    {
      appAbbrev = deviceConfigManager.Current.AppAbbrev;
    }

    if (appAbbrev.HasValue())
    {
      // Unlike the session lines, this line has no trailing newline.
      message += "AppAbbrev: " + appAbbrev;
    }

    return message;
  }

  /// <summary>
  /// Evaluated on every access, so it re-reads the feature toggles each time.
  /// </summary>
  protected bool DisableAppCenter => propertiesReader.IsLocal() || settingsRepository.GetFeatureToggles().DisableAppCenter;
}
