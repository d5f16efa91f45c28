using System.Collections.Concurrent;
using Android.Content;
using Android.OS;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// What a screen is opened with: its options, data, the secondary workflow it belongs to, and the
    /// completion that hands its result to whoever opened it. Screens of one process share these
    /// objects, so only a key travels in the Intent (or the fragment's arguments).
    /// </summary>
    public class NavigationData
    {
        public const string Key = "navigation_data_key";

        private static readonly ConcurrentDictionary<string, NavigationData> Entries = new ConcurrentDictionary<string, NavigationData>();
        private static readonly NavigationData Empty = new NavigationData(null, null, null);

        private readonly TaskCompletionSource<object> completion = new TaskCompletionSource<object>();

        private NavigationData(IControllerOptions options, object data, SecondaryWorkflow workflow)
        {
            Options = options;
            Data = data;
            Workflow = workflow;
        }

        public IControllerOptions Options { get; }

        public object Data { get; }

        public SecondaryWorkflow Workflow { get; }

        /// <summary>
        /// Completes with the result the screen returns, or null when it closes without one.
        /// </summary>
        public Task<object> Result => completion.Task;

        /// <summary>
        /// Keeps the entry until its screen closes and returns the key to pass to the screen.
        /// </summary>
        public static string Store(IControllerOptions options, object data, SecondaryWorkflow workflow, out NavigationData entry)
        {
            var key = Guid.NewGuid().ToString("N");
            Entries[key] = entry = new NavigationData(options, data, workflow);
            return key;
        }

        public static NavigationData For(Intent intent) => Find(intent?.GetStringExtra(Key));

        public static NavigationData For(Bundle arguments) => Find(arguments?.GetString(Key));

        private static NavigationData Find(string key) => key != null && Entries.TryGetValue(key, out var entry) ? entry : Empty;

        public T GetOptions<T>()
            where T : class, IControllerOptions => Options as T;

        public T GetData<T>() => Data is T data ? data : default;

        /// <summary>
        /// Hands the result on; only the first result counts.
        /// </summary>
        public void SetResult(object result) => completion.TrySetResult(result);

        /// <summary>
        /// Drops the entry once its screen is gone; a result not given by then is null.
        /// </summary>
        public static void Release(string key)
        {
            if (key != null && Entries.TryRemove(key, out var entry))
            {
                entry.completion.TrySetResult(null);
            }
        }
    }
}
