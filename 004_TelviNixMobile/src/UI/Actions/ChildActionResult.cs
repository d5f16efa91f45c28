/*
 * Records the outcome of a child action: its id, a status, and a JSON payload that only the
 * success factory sets. Instances are built only through the static factories, and the
 * JsonProperty attributes let JSON serialization fill in the privately set members.
 * ChildActionResultHandler ignores a null result and shows an error and stops for
 * sync-failed-then-queued or timed-out results. Any other status, including Queued, goes to the
 * handler registered for the result's action id. An unknown id throws.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions.Domain;

namespace TelviNix.Mobile.UI.Actions
{
	public class ChildActionResult
	{
		private ChildActionResult()
		{
		}

		[JsonProperty]
		public int ActionId { get; private set; }

		/// <summary>
		/// ResultJson is set only by SyncedSuccessfully, so on any other status this deserializes a
		/// null string.
		/// </summary>
		public T GetRawObject<T>()
			where T : class
		{
			return ResultJson.DeserializeToObject<T>();
		}

		public ActionResultStatus ActionResultStatus { get; set; }

		[JsonProperty]
		public string ResultJson { get; private set; }

		public bool TimedOut => ActionResultStatus == ActionResultStatus.SyncTimedOut;

		public bool FailedThenQueued => ActionResultStatus == ActionResultStatus.SyncFailedThenQueued;

		public bool WasQueued => ActionResultStatus == ActionResultStatus.Queued;

		public static ChildActionResult SyncedSuccessfully(int actionId, string resultJson)
		{
			return new ChildActionResult
			{
				ActionResultStatus = ActionResultStatus.SyncedSuccessfully,
				ActionId = actionId,
				ResultJson = resultJson
			};
		}

		public static ChildActionResult SyncTimedOut(int actionId)
		{
			return new ChildActionResult
			{
				ActionResultStatus = ActionResultStatus.SyncTimedOut,
				ActionId = actionId
			};
		}

		public static ChildActionResult Queued(int actionId)
		{
			return new ChildActionResult
			{
				ActionResultStatus = ActionResultStatus.Queued,
				ActionId = actionId
			};
		}

		public static ChildActionResult SyncFailedThenQueued(int actionId)
		{
			return new ChildActionResult
			{
				ActionResultStatus = ActionResultStatus.SyncFailedThenQueued,
				ActionId = actionId
			};
		}
	}

	/// <summary>
	/// Execute appropriate actions based on the type and result of the specified child action.
	/// </summary>
	public class ChildActionResultHandler
	{
		/// <summary>
		/// Maps each child action id to the callback run with the parent action, the adapter and
		/// the result.
		/// </summary>
		private readonly System.Collections.Generic.IDictionary<int, System.Func<PersistedAction, Adapters.IAdapter, ChildActionResult, System.Threading.Tasks.Task>> actionHandlerMap;

		public ChildActionResultHandler(int actionId, System.Func<PersistedAction, Adapters.IAdapter, ChildActionResult, System.Threading.Tasks.Task> actionHandler)
		{
			actionHandlerMap = new System.Collections.Generic.Dictionary<int, System.Func<PersistedAction, Adapters.IAdapter, ChildActionResult, System.Threading.Tasks.Task>>()
			{
				{ actionId, actionHandler },
			};
		}

		/// <summary>
		/// Stores the caller's dictionary as passed, so changes the caller makes to it later are
		/// visible here.
		/// </summary>
		public ChildActionResultHandler(System.Collections.Generic.IDictionary<int, System.Func<PersistedAction, Adapters.IAdapter, ChildActionResult, System.Threading.Tasks.Task>> actionHandlerMap)
		{
			this.actionHandlerMap = actionHandlerMap;
		}
		public async System.Threading.Tasks.Task HandleResult(PersistedAction parentAction, Adapters.IAdapter adapter, ChildActionResult actionResult)
		{
			if (actionResult == null)
			{
				return;
			}

			if (actionResult.FailedThenQueued)
			{
				await adapter.ShowErrorMessageAsync(Localization.LocalizableStrings.ChildActionSyncFailed, Localization.LocalizableStrings.NetworkErrorTitle);
				return;
			}

			if (actionResult.TimedOut)
			{
				await adapter.ShowErrorMessageAsync(Localization.LocalizableStrings.ChildActionSyncTimedOut, Localization.LocalizableStrings.OperationTimedOutTitle);
				return;
			}

			// Reached only for results that neither failed nor timed out. An id with no registered
			// handler is treated as a programming error.
			if (!actionHandlerMap.TryGetValue(actionResult.ActionId, out var actionHandler))
			{
				throw new System.Exception($"Unexpected child action id {actionResult.ActionId}.");
			}

			await actionHandler(parentAction, adapter, actionResult);
		}
	}
}
