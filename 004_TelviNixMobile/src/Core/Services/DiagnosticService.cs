/*
 * Posts a device data dump to the server. The raw JSON payload goes out unchanged, together with
 * the current app version and three version fields. Those fields are pulled from the same JSON by
 * regular expressions rather than by deserializing it. Parsing is best-effort, so a payload whose
 * fields cannot be read is still posted.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services
{
	public class DiagnosticService : BaseService
	{
		/// <summary>
		/// Captures the quoted text after "key":, stopping at the first closing quote, so
		/// "AppVersionOnSave": "2.1" yields 2.1.
		/// </summary>
		private const string StringPattern = "\\\"{0}\\\":\\s*\\\"(?<value>.*?)\\\"";
		/// <summary>
		/// The greedy capture runs up to the last comma run on the line, so "DataVersion": 3,
		/// yields 3; any other text before a later comma on that line lands in the capture and
		/// ParseInt then returns 0.
		/// </summary>
		private const string IntPattern = "\\\"{0}\\\":\\s*(?<value>.*)(,+)";
		private readonly IEventTracker eventTracker;
		private readonly ILogger logger;

		public DiagnosticService(IEventTracker eventTracker, ILogger logger)
		{
			this.eventTracker = eventTracker;
			this.logger = logger;
		}

		public async Task<string> SendDebugLog()
		{
			return LocalizableStrings.LoggingNotEnabled;
		}

		public async Task CaptureDeviceDataDump(string jsonPayload)
		{
			var pm = IoC.Resolve<IPreferencesManager>();

			// Missing string fields come back null and a missing DataVersion comes back as 0.
			var recoverableAction = TryParseRecoverableAction(jsonPayload);

			var request = new CaptureDeviceDataDump
			{
				CurrentAppVersion = pm.AppVersion,
				DataCreatedAppVersion = recoverableAction.AppVersionOnCreate,
				DataUpdatedAppVersion = recoverableAction.AppVersionOnSave,
				DataVersion = recoverableAction.DataVersion,
				Payload = jsonPayload
			};

			await PostAndThrowIfError(request);
		}

		private IRecoverableAction TryParseRecoverableAction(string json)
		{
			try
			{
				var appVersionCreated = ParseString(json, "AppVersionOnCreate");
				var appVersionSaved = ParseString(json, "AppVersionOnSave");
				var dataVersion = ParseInt(json, "DataVersion");
				return new RecoverableAction
				{
					AppVersionOnCreate = appVersionCreated,
					AppVersionOnSave = appVersionSaved,
					DataVersion = dataVersion
				};
			}
			catch
			{
				// Any exception during parsing yields a RecoverableAction with nothing set, so the
				// dump is still posted.
				return new RecoverableAction();
			}
		}

		private string ParseString(string json, string key)
		{
			return ParseInternal(json, key, StringPattern);
		}

		private int ParseInt(string json, string key)
		{
			return !int.TryParse(ParseInternal(json, key, IntPattern), out int result)
				? 0
				: result;
		}

		private string ParseInternal(string json, string key, string pattern)
		{
			// The key fills the {0} slot of the pattern, and a new Regex is built on every call.
			var regex = new Regex(pattern.FormatUsing(key));
			var match = regex.Match(json);
			return !match.Success || match.Groups.Count == 0
				? null
				: match.Groups["value"].Value;
		}
	}
}
