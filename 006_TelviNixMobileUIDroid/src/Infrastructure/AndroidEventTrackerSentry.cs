/*
 * Supplies the Android-specific parts of the Sentry event tracker built on BaseEventTrackerSentry.
 * It tags events with the platform name. It also sets the Sentry DSN from the properties reader,
 * along with Android and native options.
 */
using System.Collections.Generic;
using Android.App;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using Sentry;
using Sentry.Android;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidEventTrackerSentry : BaseEventTrackerSentry
{
    private readonly IPropertiesReader propertiesReader;

    public AndroidEventTrackerSentry(ILogger logger,
        IPropertiesReader propertiesReader,
        IPreferencesManager preferencesManager,
        IDatabaseManager databaseManager,
        IDeviceConfigManager deviceConfigManager,
        SettingsRepository settingsRepository)
        : base(logger, propertiesReader, preferencesManager, databaseManager, deviceConfigManager, settingsRepository)
    {
        this.propertiesReader = propertiesReader;
    }

    protected override IDictionary<string, string> GetPlatformSpecificProperties()
    {
        var properties = new Dictionary<string, string>
        {
            { "PlatformOS", "Android" }
        };

        return properties;
    }

    protected override void SetPlatformSpecificOptions(SentryOptions options)
    {
        options.Dsn = propertiesReader.SentryDsn;

        // LogCat messages are not captured, and ANR reporting is turned on for the native SDK.
        options.Android.LogCatIntegration = LogCatIntegrationType.None;
        options.Android.LogCatMaxLines = 1000;
        options.Native.AnrEnabled = true;
    }
}
