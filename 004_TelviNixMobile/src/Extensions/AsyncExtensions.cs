/*
 * Blocks the caller until a task completes, and returns its result in the Task<TResult> form.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelviNix.Mobile.Extensions
{
    public static class AsyncExtensions
    {
        public static void RunSync(this Task task)
        {
            // The task goes through a factory on the default scheduler and is then unwrapped.
            // GetResult rethrows the task's own exception rather than an AggregateException.
            var factory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);
            factory.StartNew(() => task).Unwrap().GetAwaiter().GetResult();
        }

        public static TResult RunSync<TResult>(this Task<TResult> task)
        {
            var factory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);
            return factory.StartNew(() => task).Unwrap().GetAwaiter().GetResult();
        }
    }
}
