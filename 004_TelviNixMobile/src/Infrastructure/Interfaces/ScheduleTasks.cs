/*
 * Work items for IScheduler; BackgroundRecordPush is the only member.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum ScheduleTasks
{
    BackgroundRecordPush
}
