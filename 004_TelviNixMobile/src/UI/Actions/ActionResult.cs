/*
 * Holds the outcome of an action as a status plus the action id. Only the static factories can
 * create one, because the constructor is private. Only a successful sync carries a JSON payload,
 * which GetRawObject turns into an object when asked.
 */
using TelviNix.Mobile.Extensions.Domain;

namespace TelviNix.Mobile.UI.Actions
{
	public class ActionResult
	{
		private ActionResult() { }

		public int ActionId { get; private set; }

		/// <summary>
		/// Deserializes ResultJson again on every call. Only SyncedSuccessfully sets ResultJson;
		/// the other factories leave it null.
		/// </summary>
		public T? GetRawObject<T>() where T : class
		{
			return ResultJson.DeserializeToObject<T>();
		}

		/// <summary>
		/// Unlike the other properties, the setter is public, so the status can change after
		/// creation, and TimedOut, FailedThenQueued and WasQueued change with it.
		/// </summary>
		public ActionResultStatus ActionResultStatus { get; set; }

		public string ResultJson { get; private set; }

		public bool TimedOut => ActionResultStatus == ActionResultStatus.SyncTimedOut;

		public bool FailedThenQueued => ActionResultStatus == ActionResultStatus.SyncFailedThenQueued;

	    public bool WasQueued => ActionResultStatus == ActionResultStatus.Queued;
        
        public static ActionResult SyncedSuccessfully(int actionId, string resultJson) =>
            new()
            {
                ActionResultStatus = ActionResultStatus.SyncedSuccessfully,
                ActionId = actionId,
                ResultJson = resultJson
            };

        public static ActionResult SyncTimedOut(int actionId) =>
            new()
            {
                ActionResultStatus = ActionResultStatus.SyncTimedOut,
                ActionId = actionId,
            };

        public static ActionResult Queued(int actionId) =>
            new()
            {
                ActionResultStatus = ActionResultStatus.Queued,
                ActionId = actionId,
            };

        public static ActionResult SyncFailedThenQueued(int actionId) =>
		    new()
		    {
                ActionResultStatus = ActionResultStatus.SyncFailedThenQueued,
                ActionId = actionId,
		    };
	}
}
