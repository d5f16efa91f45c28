/*
 * Runs ScheduleTasks work at once, or after a delay in seconds and then repeating every given
 * number of minutes. It can also cancel one task or all tasks.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IScheduler
{
    void ScheduleImmediate(ScheduleTasks task);
    void Schedule(ScheduleTasks task, int startSeconds, int repeatMinutes);
    void Cancel(ScheduleTasks task, bool isPermanentCancellation);
    void CancelAll();
}
