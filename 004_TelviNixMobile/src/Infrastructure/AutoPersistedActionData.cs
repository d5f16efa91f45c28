using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    /// <summary>
    /// Keeps one shared key/value state in memory and writes the whole state to its file cache
    /// after every change, so a restart resumes with the last saved values.
    /// </summary>
    public class AutoPersistedActionData
    {
        private readonly AutoPersistedActionState state;
        private readonly AutoPersistedActionStateCache stateCache;
        private readonly object _lock = new object();

        public AutoPersistedActionData()
        {
            stateCache = new AutoPersistedActionStateCache();

            // We only have one document object.  For now pull off the first
            // record (if any) so that we don't have to reprocess everything from
            // scratch.
            state = stateCache.Load().FirstOrDefault() ?? new AutoPersistedActionState();
        }

        public bool Contains(string key)
        {
            lock (_lock)
            {
                return state.DataObjects.ContainsKey(key);
            }
        }

        /// <summary>
        /// Returns the type's default when the key is missing, so a stored default cannot be told
        /// apart from an absent key without calling Contains.
        /// </summary>
        public T Get<T>(string key)
        {
            lock (_lock)
            {
                return state.DataObjects.ContainsKey(key) 
                    ? state.DataObjects[key].CastAs<T>()
                    : default(T);
            }
        }

        /// <summary>
        /// Replaces any existing value for the key, then saves the whole state while still holding
        /// the lock.
        /// </summary>
        public void Set(string key, object value)
        {
            lock (_lock)
            {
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

        /// <summary>
        /// Saves only when the key was present, so removing a missing key never writes to the
        /// cache.
        /// </summary>
        public void Remove(string key)
        {
            lock (_lock)
            {
                if (state.DataObjects.ContainsKey(key))
                {
                    state.DataObjects.Remove(key);

                    Flush();
                }
            }
        }

        /// <summary>
        /// Relies on the lock being re-entrant, since callers already hold it when they flush.
        /// </summary>
        private void Flush()
        {
            lock (_lock)
            {
                // Save to disk.
                stateCache.Add(state);
            }
        }

        private class AutoPersistedActionState : ICachable
        {
            // Be very careful when changing this value, as doing so
            // can cause cached data to be ignored/rewritten.  Only
            // do this when needed because the data is incompatible.
            public const int CurrentDataVersion = 1;

            public string StoredPath { get; set; }

            public Dictionary<string, object> DataObjects { get; set; } = new Dictionary<string, object>();
        }

        private class AutoPersistedActionStateCache : FileCache<AutoPersistedActionState>
        {
            public AutoPersistedActionStateCache() : base("AutoPersistedActionState", "autopersistedactionstate") { }
        }
    }
}
