/*
 * Helpers for string-keyed object dictionaries: a typed read that tolerates a missing key or a
 * null value, upsert, conditional removal, and set-once initialization. The typed read picks a
 * conversion by target type, with enums parsed from text and nullable types converted to their
 * underlying type, before falling back to CastAs. The two initializers leave an existing entry
 * untouched, even if its value is null.
 */
using TelviNix.Mobile.Extensions;
using System;
using System.Collections.Generic;

namespace TelviNix.Mobile.Extensions
{
    public static class DictionaryExtensions
    {
        public static bool DoesNotContainKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return !dictionary.ContainsKey(key);
        }

        public static T GetObject<T>(this IDictionary<string, object> dictionary, string key)
        {
            object value;
            // A missing key and a stored null both give default(T), so callers cannot tell them
            // apart.
            if (!dictionary.TryGetValue(key, out value))
            {
                return default(T);
            }

            if (value == null)
            {
                return default(T);
            }

            if (typeof(T).IsEnum)
            {
                // Parses the value's text, so a stored enum name or its numeric value both work.
                return (T)Enum.Parse(typeof(T), value.ToString());
            }

            if (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // Nullable targets convert to the underlying type first, so a stored long 5 read
                // as int? becomes 5.
                return ChangeType<T>(value);
            }

            return value.CastAs<T>();
        }

        public static void SetObject(this IDictionary<string, object> dictionary, string key, object value)
        {
            // Replaces an existing value or adds a new one, so a duplicate key never throws.
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] = value;
            }
            else
            {
                dictionary.Add(key, value);
            }
        }

        public static void RemoveIfKeyExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary.Remove(key);
            }
        }

        public static void InitializeIfNotSet(this IDictionary<string, object> dictionary, string key, object value)
        {
            if (dictionary.ContainsKey(key))
            {
                return;
            }

            dictionary.SetObject(key, value);
        }

        /// <summary>
        /// getValue runs only when the key is absent, so a costly value is computed at most once
        /// per key.
        /// </summary>
        public static void GetValueAndInitializeIfNotSet(this IDictionary<string, object> dictionary, string key, Func<object> getValue)
        {
            if (dictionary.ContainsKey(key))
            {
                return;
            }

            dictionary.SetObject(key, getValue());
        }

        private static T ChangeType<T>(object value)
        {
            var tInput = typeof(T);

            // Strips nullable
            tInput = Nullable.GetUnderlyingType(tInput);

            return (T)Convert.ChangeType(value, tInput);
        }
    }
}
