/*
 * Logs tracked events and handled exceptions, then forwards them to App Center Analytics and
 * Crashes unless the base class's DisableAppCenter is set. Every step sits inside a catch-all, so
 * a tracking failure never reaches the caller.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class AndroidEventTracker : BaseEventTracker
    {
        private readonly ILogger logger;

        public AndroidEventTracker(ILogger logger,
            IPropertiesReader propertiesReader,
            IPreferencesManager preferencesManager,
            IDatabaseManager databaseManager,
            IDeviceConfigManager deviceConfigManager,
            SettingsRepository settingsRepository) : base(propertiesReader, preferencesManager,
            databaseManager, deviceConfigManager, settingsRepository)
        {
            this.logger = logger;
        }

        /// <summary>
        /// The event name is logged and the properties are built before the DisableAppCenter check,
        /// so the properties are built even when nothing is sent.
        /// </summary>
        public override void Track(string eventName, string propertyKey = null, string propertyValue = null)
        {
            try
            {
                logger.Verbose($"Event: {eventName}");

                var properties = GetProperties(propertyKey, propertyValue);

                if (DisableAppCenter)
                {
                    return;
                }

                Analytics.TrackEvent(eventName, properties);
            }
            catch
            {
                //no big deal 
            }
        }

        public override void TrackException(Exception ex, Dictionary<string, string> diagnosticData = null)
        {
            try
            {
                // The exception is logged first, so it still reaches the log when App Center is
                // disabled.
                logger.Error("Handled exception", ex);

                if (DisableAppCenter)
                {
                    return;
                }

                // Here the disable check comes before the properties are built, so they are built
                // only when they will be sent.
                var properties = GetProperties(diagnosticData);
                Crashes.TrackError(ex, properties);
            }
            catch
            {
                //no big deal
            }
        }
    }
}
