/*
 * Sets up App Center crash reporting at startup unless DisableAppCenter is set. It drops reports
 * whose stack trace mentions IgnorableException and attaches text taken from the base logger's
 * GetAttachments. It then starts the SDK, adding Analytics only on the production host, and
 * finally tags the user from the stored session. SetUsername can also be called later to change
 * the user id.
 */
using System;
using System.Linq;
using Android.Runtime;
using Java.Lang;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
	public class AndroidCrashLogger: BaseCrashLogger
	{
		private readonly IPropertiesReader propertiesReader;
		private readonly IPreferencesManager preferencesManager;

		public AndroidCrashLogger(
			IPropertiesReader propertiesReader,
			IPreferencesManager preferencesManager,
			IDatabaseManager databaseManager,
			DeviceConfigManager deviceConfigManager,
			SettingsRepository settingsRepository) 
			: base(propertiesReader, preferencesManager, databaseManager, deviceConfigManager, settingsRepository)
		{
			this.propertiesReader = propertiesReader;
			this.preferencesManager = preferencesManager;
		}

		public override void Initialize()
		{
			if (DisableAppCenter)
				return;

			// Returning false discards the report before it is sent, so a crash whose stack trace
			// names IgnorableException leaves no trace in App Center.
			Crashes.ShouldProcessErrorReport = report =>
			{
				if (report.StackTrace != null)
				{
					if (report.StackTrace.Contains("IgnorableException"))
					{
						return false; // We won't notify Crashes that this error was found. Crash will not be sent to appcenter, and `CrashingInPreviousSession` won't be true on next AC startup
					}
				}
				return true;
			};

			Crashes.GetErrorAttachments = (report) =>
			{
				try
				{
					// Each entry becomes a text attachment with Value as its content and Key as
					// its file name.
					return GetAttachments().Select(a => ErrorAttachmentLog.AttachmentWithText(a.Value, a.Key));
				}
				catch
				{
					// If GetAttachments itself throws, the report still goes out without
					// attachments.
					return new ErrorAttachmentLog[] { };
				}
			};

			// Non-production hosts start only Crashes, so no analytics events are collected there.
			if (preferencesManager.IsProductionHost)
			{
				AppCenter.Start(this.propertiesReader.MsAppCenterSecret, typeof(Analytics), typeof(Crashes));
			}
			else
			{
				AppCenter.Start(this.propertiesReader.MsAppCenterSecret, typeof(Crashes));
			}

			// Without a session the username is null; SetUsername forwards it only when HasValue
			// holds.
			string username = this.preferencesManager.AuthenticationSession?.Username;
			this.SetUsername(username);
		}

		public override void SetUsername(string username)
		{
			if (username.HasValue())
			{
				AppCenter.SetUserId(username);
			}
		}
	}
}
