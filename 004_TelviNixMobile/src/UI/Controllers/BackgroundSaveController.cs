/*
 * Pushes the current user's unpushed actions to the server and keeps notifications and the
 * background retry task in line with the result. PushToServer first releases timed-out deferred
 * actions, then branches on the unpushed count. Zero cancels the retry task and clears the
 * persistent notice. When offline, it posts the count and may schedule a retry. Otherwise it saves
 * to the server, hands records that still fail to support, and then reports the remaining count, a
 * success message or the deferred deliveries of all users.
 */
using System;
using System.Threading.Tasks;

using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers
{
	public class BackgroundSaveController
	{
		readonly ILocalNotificationProvider localNotificationProvider;
		readonly ILogger logger;
		readonly INetworkStatusProvider networkStatusProvider;
		readonly IScheduler scheduler;
		readonly IEventTracker eventTracker;

		/// <summary>
		/// Static, so it is shared by every instance; it is true only while SaveToServerAsync runs
		/// and is reset in the finally block even when the save throws.
		/// </summary>
		public static bool IsRunning { get; private set; }

		public BackgroundSaveController ()
		{
			// All collaborators come from the IoC container, so each must be registered before
			// this controller is constructed.
			localNotificationProvider = IoC.Resolve<ILocalNotificationProvider> ();
			logger = IoC.Resolve<ILogger> ();
			networkStatusProvider = IoC.Resolve<INetworkStatusProvider> ();
			scheduler = IoC.Resolve<IScheduler> ();
			eventTracker = IoC.Resolve<IEventTracker> ();
		}

		public async Task PushToServer (bool scheduleAlarmOnFailure)
		{
			// Runs before the count is read, so the count reflects the state after timed-out
			// deferred actions are released.
			await new ActionManager ().ReleaseTimedOutDeferredActionsAsync ();
			var unpushedActionCount = ActionManager.UnpushedActionCountForCurrentUser;
			logger.Verbose ($"Pre-push unpushed action count: {unpushedActionCount}");
			if (unpushedActionCount == 0)
			{
				scheduler.Cancel (ScheduleTasks.BackgroundRecordPush, true);
				localNotificationProvider.DismissPersistent (PersistNotificationChannels.UnpushedRecords);
			}
			else if (networkStatusProvider.IsOffline)
			{
				localNotificationProvider.Dismiss (TransientNotificationChannels.RecordsPushed);
				localNotificationProvider.NotifyPersistent (LocalizableStrings.UnpushedRecordsNotificationSummary.FormatUsing (unpushedActionCount),
					LocalizableStrings.UnpushedRecordsNotificationDetail.FormatUsing (unpushedActionCount), PersistNotificationChannels.UnpushedRecords, unpushedActionCount);
				if (scheduleAlarmOnFailure)
				{
					scheduler.Schedule (ScheduleTasks.BackgroundRecordPush, 15, 15);
				}
			}
			else
			{
				localNotificationProvider.Dismiss (TransientNotificationChannels.RecordsPushed);
				// Holds the last total reported by the progress callback, and stays 0 if the
				// callback never fires.
				int totalSynced = 0;
				ActionManager actionManager = new ActionManager ();
				try
				{
					IsRunning = true;
					await actionManager.SaveToServerAsync (
						(current, total) =>
						{
							localNotificationProvider.Dismiss (TransientNotificationChannels.RecordsPushed);
							totalSynced = total;
						});
				}
				catch (Exception ex)
				{
					logger.Error ("Error occurred pushing records", ex);
					// A failed push lowers the total by one: a reported total of 5 becomes 4, and
					// an unreported total of 0 becomes -1, which blocks the success notice below
					// because that notice needs a value above 0.
					totalSynced--;
				}
				finally
				{
					IsRunning = false;
				}

				// dismiss the notification, to be replaced by an updated message if appropriate.
				localNotificationProvider.DismissPersistent (PersistNotificationChannels.UnpushedRecords);
				int remainingCount = ActionManager.UnpushedActionCountForCurrentUser;
				logger.Verbose ($"Post-push unpushed action count: {remainingCount}");
				if (remainingCount > 0)
				{
					try
					{
						// The count is re-read after a successful support upload; if the upload
						// throws, remainingCount keeps its post-push value.
						var result = await actionManager.SendFailedRecordsToSupportAsync ((current, total) =>
						{
							// No-op - we don't want to display "15/15 records uploaded" during a support upload
						});
						if (result.ItemsSynced > 0)
						{
							localNotificationProvider.Dismiss (TransientNotificationChannels.RecordsSentToSupport);
							localNotificationProvider.Notify (LocalizableStrings.RecordsAutoSentToSupportNotificationSummary,
								LocalizableStrings.RecordsAutoSentToSupportNotificationDetail.FormatUsing (result.ItemsSynced),
								TransientNotificationChannels.RecordsSentToSupport);
						}

						remainingCount = ActionManager.UnpushedActionCountForCurrentUser;
					}
					catch (Exception supportEx)
					{
						logger.Error ("Error sending permanently failed records to support", supportEx);
					}
				}

				if (remainingCount > 0)
				{
					if (scheduleAlarmOnFailure)
					{
						eventTracker.TrackEvent ("Action Push Retry Rescheduled", null, null);
						// The retry after a failed online push passes 15 * 60 as its first
						// argument, where the offline path passes 15.
						scheduler.Schedule (ScheduleTasks.BackgroundRecordPush, 15 * 60, 15);
					}

					localNotificationProvider.Dismiss (TransientNotificationChannels.RecordsPushed);
					localNotificationProvider.NotifyPersistent (
						LocalizableStrings.UnpushedRecordsNotificationSummary.FormatUsing (remainingCount),
						LocalizableStrings.UnpushedRecordsNotificationDetail.FormatUsing (remainingCount), PersistNotificationChannels.UnpushedRecords, remainingCount);
				}
				else
				{
					// The success notice appears only when the callback reported a positive total
					// and nothing is left unpushed.
					if (totalSynced > 0)
					{
						localNotificationProvider.DismissPersistent (PersistNotificationChannels.UnpushedRecords);
						localNotificationProvider.Notify (LocalizableStrings.RecordsPushedNotificationSummary,
							LocalizableStrings.RecordsPushedNotificationDetail.FormatUsing (totalSynced),
							TransientNotificationChannels.RecordsPushed);
					}

					scheduler.Cancel (ScheduleTasks.BackgroundRecordPush, true);
					// Counts deferred actions for all users, not just the current one, and reuses
					// the UnpushedRecords channel; exactly one gets the singular message.
					int deferredCount = ActionManager.DeferredActionCountForAllUsers;
					if (deferredCount > 0)
					{
						string message = deferredCount == 1
							? LocalizableStrings.YouHaveOneUnsignedDeliveriesMessage
							: LocalizableStrings.YouHaveX0UnsignedDeliveriesMessage.FormatUsing (deferredCount);
						localNotificationProvider.NotifyPersistent (LocalizableStrings.UnsignedDeliveriesTitle, message,
							PersistNotificationChannels.UnpushedRecords, deferredCount);
					}
				}
			}
		}
	}
}
