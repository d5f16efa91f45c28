/*
 * Holds process-wide app state as a string-keyed object map guarded by one lock, and resolves
 * itself through IoC so that every static helper here works on the same registered instance. The
 * instance methods (Contains, Get, Set, Remove, GetOrCache, GetAndRemove, Clear) each take the
 * lock around the inner dictionary. The static properties wrap fixed keys: the current action, a
 * stack of secondary workflows, and a one-slot last child action result. Other callers must use
 * the same key strings to share those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure
{
    public class AppData
    {
        /// <summary>
        /// A private wrapper, so the dictionary can only be reached through the locked methods
        /// below.
        /// </summary>
        private readonly AppDataState appDataState = new();
        /// <summary>
        /// Every instance method locks this object. GetOrCache calls Get while holding it, which
        /// works because a C# lock can be re-entered on the same thread.
        /// </summary>
        private readonly object _lock = new();

        /// <summary>
        /// Assigning null removes the key rather than storing null, so Contains("currentAction") is
        /// false afterwards and the getter yields default (null).
        /// </summary>
        public static BaseAction CurrentAction
        {
            get => IoC.Resolve<AppData>().Get<BaseAction>("currentAction");
            set
            {
                var appData = IoC.Resolve<AppData>();
                if (value == null)
                {
                    appData.Remove("currentAction");
                }
                else
                {
                    appData.Set("currentAction", value);
                }
            }
        }

        /// <summary>
        /// Secondary workflows nest: assigning a workflow pushes it, and assigning null pops the
        /// top one, so the getter reports the innermost. Example: set A, set B, get gives B; set
        /// null, get gives A; set null on an empty stack does nothing.
        /// </summary>
        public static SecondaryWorkflow CurrentSecondaryWorkflow
        {
            get
            {
                var appData = IoC.Resolve<AppData>();
                if (!appData.Contains("secondaryWorkflow")) return null;
                var stack = appData.Get<Stack<SecondaryWorkflow>>("secondaryWorkflow");
                return stack.Count > 0 ? stack.Peek() : null;
            }
            set
            {
                var appData = IoC.Resolve<AppData>();
                // The stack is created lazily on the first assignment, so a null assignment before
                // any push still leaves an empty stack stored.
                if (!appData.Contains("secondaryWorkflow"))
                {
                    appData.Set("secondaryWorkflow", new Stack<SecondaryWorkflow>());
                }
                var stack = appData.Get<Stack<SecondaryWorkflow>>("secondaryWorkflow");
                if (value == null)
                {
                    if (stack != null && stack.Any())
                    {
                        stack.Pop();
                    }
                }
                else
                {
                    stack.Push(value);
                }
            }
        }

        public bool Contains(string key)
        {
            lock (_lock)
            {
                return appDataState.ContainsKey(key);
            }
        }

        public T Get<T>(string key)
        {
            lock (_lock)
            {
                // The ContainsKey guard avoids the indexer's KeyNotFoundException; a missing key
                // yields default(T).
                return appDataState.ContainsKey(key)
                    ? appDataState.Get(key).CastAs<T>()
                    : default(T);
            }
        }

        public static void PushLastActionResult(ChildActionResult result)
        {
            IoC.Resolve<AppData>().Set("lastActionResult", result);
        }

        /// <summary>
        /// Read-and-clear: returns the stored result and leaves the key present with a null value,
        /// so a second call returns null while Contains("lastActionResult") stays true.
        /// </summary>
        public static ChildActionResult PopLastActionResult()
        {
            var appData = IoC.Resolve<AppData>();
            var result = appData.Get<ChildActionResult>("lastActionResult");
            appData.Set("lastActionResult", null);
            return result;
        }

        public static void ClearLastActionResult()
        {
            IoC.Resolve<AppData>().Set("lastActionResult", null);
        }

        /// <summary>
        /// For reference types, a missing or null entry runs cacheFunc and stores its result. The
        /// lock is held across the whole call, so two threads cannot both run cacheFunc for the
        /// same key. If cacheFunc returns null, that null is stored and the next call runs
        /// cacheFunc again.
        /// </summary>
        public T GetOrCache<T>(string key, Func<T> cacheFunc)
        {
            lock (_lock)
            {
                var value = Get<T>(key);
                if (value != null && !value.Equals(null))
                {
                    return value;
                }
                var data = cacheFunc();
                Set(key, data);
                return data;
            }
        }

        /// <summary>
        /// Works like Get, but removes the entry under the same lock, so only one caller receives a
        /// given value.
        /// </summary>
        public T GetAndRemove<T>(string key)
        {
            lock (_lock)
            {
                if (!appDataState.ContainsKey(key)) return default(T);
                var value = appDataState.Get(key).CastAs<T>();
                appDataState.Remove(key);
                return value;
            }
        }

        public void Set(string key, object value)
        {
            lock (_lock)
            {
                // Remove-then-Add replaces an existing entry; Add alone would throw on a duplicate
                // key.
                if (appDataState.ContainsKey(key))
                {
                    appDataState.Remove(key);
                }
                appDataState.Add(key, value);
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                appDataState.Clear();
            }
        }

        public void Remove(string key)
        {
            lock (_lock)
            {
                if (appDataState.ContainsKey(key))
                {
                    appDataState.Remove(key);
                }
            }
        }

        /// <summary>
        /// A thin dictionary wrapper with no locking of its own; AppData's lock serializes all
        /// access to it. StoredPath is not read anywhere in this class.
        /// </summary>
        private class AppDataState : ICachable
        {
            private readonly Dictionary<string, object> state;

            public AppDataState()
            {
                state = new Dictionary<string, object>();
            }

            public string StoredPath { get; set; }

            public bool ContainsKey(string key)
            {
                return state.ContainsKey(key);
            }

            public object Get(string key)
            {
                return state[key];
            }

            public void Remove(string key)
            {
                state.Remove(key);
            }

            public void Clear()
            {
                state.Clear();
            }

            public void Add(string key, object value)
            {
                state.Add(key, value);
            }
        }
    }
}
