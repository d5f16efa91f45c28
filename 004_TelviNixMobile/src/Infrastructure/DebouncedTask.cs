/*
 * Runs an action or function after a fixed delay unless it is cancelled first. The current
 * CancellationTokenSource is passed to the callback and shared with Cancel. Each ScheduleExecution
 * or ExecuteImmediate call replaces the stored source, so Cancel reaches only the most recent one.
 * A cancelled delay ends the awaited task with an OperationCanceledException and the callback is
 * not run. The generic class does the same but returns the function's result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelviNix.Mobile.Infrastructure
{
    public class DebouncedTask
    {
        private readonly int delayInMilliseconds;
        private readonly Action<CancellationTokenSource> action;
        private CancellationTokenSource cancellationTokenSource;

        public DebouncedTask(int delayInMilliseconds, Action<CancellationTokenSource> action)
        {
            this.delayInMilliseconds = delayInMilliseconds;
            this.action = action;
        }

        public async Task ScheduleExecution()
        {
            cancellationTokenSource = new CancellationTokenSource();

            await Task.Delay(delayInMilliseconds, cancellationTokenSource.Token);
            // Checks again after the delay, so a Cancel that arrives just as the delay finishes
            // still stops the action.
            cancellationTokenSource.Token.ThrowIfCancellationRequested();

            action(cancellationTokenSource);
        }

        public void ExecuteImmediate()
        {
            // A fresh source, so that a later Cancel reaches the action that is running now.
            cancellationTokenSource = new CancellationTokenSource();
            action(cancellationTokenSource);
        }

        public void Cancel()
        {
            cancellationTokenSource?.Cancel();
        }
    }

    public class DebouncedTask<T>
    {
        private readonly int delayInMilliseconds;
        private readonly Func<CancellationTokenSource, T> func;
        private CancellationTokenSource cancellationTokenSource;

        public DebouncedTask(int delayInMilliseconds, Func<CancellationTokenSource, T> func)
        {
            this.delayInMilliseconds = delayInMilliseconds;
            this.func = func;
        }

        public async Task<T> ScheduleExecution()
        {
            cancellationTokenSource = new CancellationTokenSource();

            await Task.Delay(delayInMilliseconds, cancellationTokenSource.Token);
            cancellationTokenSource.Token.ThrowIfCancellationRequested();

            return func(cancellationTokenSource);
        }

        public T ExecuteImmediate()
        {
            cancellationTokenSource = new CancellationTokenSource();

            return func(cancellationTokenSource);
        }

        public void Cancel()
        {
            cancellationTokenSource?.Cancel();
        }
    }
}
