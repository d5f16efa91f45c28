/*
 * Android Intent helpers: one copies every extra in an intent's bundle into a dictionary, the
 * other reads a string extra and deserializes it, optionally to a given type.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Java.Lang;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using AObject = Java.Lang.Object;

namespace TelviNix.Mobile.UI.Droid.Extensions
{
    public static class IntentExtensions
    {
        /// <summary>
        /// A null intent or one without extras yields an empty dictionary rather than null, so
        /// callers can enumerate the result directly.
        /// </summary>
        public static Dictionary<string, AObject> GetAllExtras(this Intent intent)
        {
            var result = new Dictionary<string, Java.Lang.Object>();

            if (intent == null)
            {
                return result;
            }

            var extras = intent.Extras;

            if (extras != null)
            {
                foreach (var key in extras.KeySet())
                {
                    result.Add(key, extras.Get(key));
                }
            }

            return result;
        }

        public static object DeserializeExtraToObject(this Intent intent, string extraName, System.Type type = null)
        {
            if (intent == null || !extraName.HasValue())
            {
                return null;
            }

            var extraString = intent.GetStringExtra(extraName);

            // A literal "[]" or "{}" string is treated like a missing extra, so callers get null
            // instead of an empty deserialized value.
            return extraString.HasValue() && extraString != "[]" && extraString != "{}" 
                ? extraString.DeserializeToObject(type) 
                : null;
        }
    }
}
