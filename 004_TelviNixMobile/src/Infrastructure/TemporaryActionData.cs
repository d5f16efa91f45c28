/*
 * Keeps a small keyed store of arbitrary objects that outlives the process by writing the whole
 * state to a file cache after each change. The constructor takes the first loaded state, or starts
 * empty. All reads and writes share one lock, so the dictionary and what is written from it stay
 * in step.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class TemporaryActionData
    {
        private readonly TemporaryActionState state;
        private readonly TemporaryActionStateCache stateCache;
        private readonly object _lock = new object();

        public TemporaryActionData()
        {
            stateCache = new TemporaryActionStateCache();
            state = stateCache.Load().FirstOrDefault() ?? new TemporaryActionState();
        }

        public bool Contains(string key)
        {
            lock (_lock)
            {
                return state.DataObjects.ContainsKey(key);
            }
        }

        public T Get<T>(string key)
        {
            lock (_lock)
            {
                // Returns default(T) for a missing key, for example 0 for int or null for a class.
                // Stored values are converted with CastAs.
                return !state.DataObjects.ContainsKey(key) ? default(T) : state.DataObjects[key].CastAs<T>();
            }
        }

        public void Set(string key, object value)
        {
            lock (_lock)
            {
                // Removing first makes Set overwrite an existing key, because Dictionary.Add alone
                // would throw on a duplicate.
                if (state.DataObjects.ContainsKey(key))
                {
                    state.DataObjects.Remove(key);
                }
                state.DataObjects.Add(key, value);
                Flush();
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                state.DataObjects.Clear();
                Flush();
            }
        }

        public void Remove(string key)
        {
            lock (_lock)
            {
                // Removing a missing key does nothing and skips the write.
                if (state.DataObjects.ContainsKey(key))
                {
                    state.DataObjects.Remove(key);
                    Flush();
                }
            }
        }

        /// <summary>
        /// Called only from inside the lock, so each save sees a consistent dictionary.
        /// </summary>
        private void Flush()
        {
            stateCache.Add(state);
        }

        private class TemporaryActionState : ICachable
        {
            public const int CurrentDataVersion = 1;
            public Dictionary<string, object> DataObjects { get; set; } = new Dictionary<string, object>();
            public string StoredPath { get; set; }
        }

        private class TemporaryActionStateCache : FileCache<TemporaryActionState>
        {
            public TemporaryActionStateCache() : base("TemporaryActionState", "temporaryactionstate")
            {}
        }
    }
}
