/*
 * Wraps an ActionState and reads and writes its DataObjects dictionary by string key, handing
 * typed get, set and lazy initialization to extension helpers. SaveStateIfChanged adds change
 * tracking by keeping a second entry, with the suffix _ORIGINAL, beside each tracked key in the
 * same dictionary.
 */
namespace TelviNix.Mobile.UI.Actions
{
    using System;
    using System.Collections.Generic;
    using Extensions;
    using Models;

    public class ActionStateCache
    {
        private readonly ActionState state;

        public ActionStateCache(ActionState state)
        {
            this.state = state;
        }

        public T GetData<T>(string key)
        {
            return state.DataObjects.GetObject<T>(key);
        }

        public void SetData(string key, object value)
        {
            state.DataObjects.SetObject(key, value);
        }

        public void RemoveData(string key)
        {
            // Only the key itself is removed. A matching _ORIGINAL entry stays, so a later
            // SaveStateIfChanged compares the new value against the old baseline.
            state.DataObjects.Remove(key);
        }

        public bool HasData(string key)
        {
            return state.DataObjects.ContainsKey(key);
        }

        public void InitializeIfNotSet(string key, object value)
        {
            state.DataObjects.InitializeIfNotSet(key, value);
        }

        public void GetValueAndInitializeIfNotSet(string key, Func<object> getValue)
        {
            state.DataObjects.GetValueAndInitializeIfNotSet(key, getValue);
        }

        public bool SaveStateIfChanged(string key)
        {
            if( !state.DataObjects.ContainsKey(key) )
            {
                return false;
            }

            var value = GetData<object>(key);

            // Example: the key ActionDataType_InitialTag has its baseline under
            // ActionDataType_InitialTag_ORIGINAL. The first call stores the baseline and returns
            // true. Later calls return false for Equals-equal values, strings that are equal after
            // scrubbing, or ScannedItems with the same tag. Any other change moves the baseline to
            // the new value and returns true.
            var originalKey = key + "_ORIGINAL";
            if ( !state.DataObjects.ContainsKey(originalKey) )
            {
                this.SetData(originalKey, value);
                return true;
            }

            var cacheValue = GetData<object>(originalKey);
            if (Equals(value, cacheValue))
            {
                return false;
            }

            if (value is string stringValue)
            {
                if( stringValue.AreEqualWhenScrubbed(cacheValue.CastAs<string>()) )
                {
                    return false;
                }
            }
            else if(value is ScannedItem newScannedItem)
            {
                if (newScannedItem.HasSameTag(cacheValue.CastAs<ScannedItem>()))
                {
                    return false;
                }
            }

            this.SetData(originalKey, value);
            return true;
        }
    }
}
