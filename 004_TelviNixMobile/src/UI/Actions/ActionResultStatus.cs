/*
 * Result states for an action: queued, synced successfully, sync timed out, or sync failed and
 * then queued.
 */
namespace TelviNix.Mobile.UI.Actions;

public enum ActionResultStatus
{
    Queued,
    SyncedSuccessfully,
    SyncTimedOut,
    SyncFailedThenQueued
}
