/*
 * Converts boxed Java values and java.util.Date instances into .NET values, and DateTime back into
 * java.util.Date. Two unboxing paths are offered. ConvertFromNative passes the value through
 * ArgumentValidation.RequireCondition before unboxing it. TryConvertFromNative checks the type
 * itself and reports a mismatch as false. Dates cross between the platforms as milliseconds since
 * the Unix epoch.
 */
using System;

namespace Evsanix.DataCapture.Core.Additions.Internal
{
    /// <summary>
    /// Internal class to convert basic types between android and other sdks
    /// </summary>
    public static class AndroidTypeConversion
    {
        /// <summary>
        /// The branch is chosen by comparing T exactly with bool, int, float, double or string, and
        /// each branch expects the matching Java wrapper. The value is unboxed only when
        /// RequireCondition returns non-null. If T is any other type, no branch runs and default(T)
        /// is returned, for example 0 for long or null for object.
        /// </summary>
        public static T ConvertFromNative<T>(this Java.Lang.Object value)
        {
            // Stays the result whenever no branch assigns it, so callers cannot tell a failed
            // conversion from a genuine default such as false or 0.
            var returnedValue = default(T);
            if (typeof(T) == typeof(bool))
            {
                if (ArgumentValidation.RequireCondition<object>(value, v => v is Java.Lang.Boolean, nameof(value),
                    $"Returned value is not of {typeof(bool).Name} type.") != null)
                {
                    // Convert.ChangeType boxes the primitive as object. Because T is exactly bool
                    // here, the cast back to T is a plain unboxing of the same type.
                    returnedValue = (T) Convert.ChangeType(((Java.Lang.Boolean) value)?.BooleanValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(int))
            {
                if (ArgumentValidation.RequireCondition<object>(value, v => v is Java.Lang.Integer, nameof(value),
                    $"Returned value is not of {typeof(int).Name} type.") != null)
                {
                    returnedValue = (T) Convert.ChangeType(((Java.Lang.Integer) value)?.IntValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(float))
            {
                if (ArgumentValidation.RequireCondition<object>(value, v => v is Java.Lang.Float, nameof(value),
                    $"Returned value is not of {typeof(float).Name} type.") != null)
                {
                    returnedValue = (T) Convert.ChangeType(((Java.Lang.Float) value)?.FloatValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(double))
            {
                if (ArgumentValidation.RequireCondition<object>(value, v => v is Java.Lang.Double, nameof(value),
                    $"Returned value is not of {typeof(double).Name} type.") != null)
                {
                    returnedValue = (T) Convert.ChangeType(((Java.Lang.Double) value)?.DoubleValue(), typeof(T));
                }
            }
            else if (typeof(T) == typeof(string))
            {
                if (ArgumentValidation.RequireCondition<object>(value, v => v is Java.Lang.String, nameof(value),
                    $"Returned value is not of {typeof(string).Name} type.") != null)
                {
                    returnedValue = (T) Convert.ChangeType(((Java.Lang.String) value)?.ToString(), typeof(T));
                }
            }

            return returnedValue;
        }

        /// <summary>
        /// Unlike ConvertFromNative, this calls no validation. Both the exact T and the matching
        /// wrapper type must agree, so a null value fails every is test and returns false with
        /// result set to default(T). A Java Integer requested as long also returns false.
        /// </summary>
        public static bool TryConvertFromNative<T>(this Java.Lang.Object value, out T result)
        {
            result = default(T);

            if (typeof(T) == typeof(bool) && value is Java.Lang.Boolean)
            {
                result = (T) Convert.ChangeType(((Java.Lang.Boolean) value)?.BooleanValue(), typeof(T));
                return true;
            }

            if (typeof(T) == typeof(int) && value is Java.Lang.Integer)
            {
                result = (T) Convert.ChangeType(((Java.Lang.Integer) value)?.IntValue(), typeof(T));
                return true;
            }

            if (typeof(T) == typeof(float) && value is Java.Lang.Float)
            {
                result = (T) Convert.ChangeType(((Java.Lang.Float) value)?.FloatValue(), typeof(T));
                return true;
            }

            if (typeof(T) == typeof(double) && value is Java.Lang.Double)
            {
                result = (T) Convert.ChangeType(((Java.Lang.Double) value)?.DoubleValue(), typeof(T));
                return true;
            }

            if (typeof(T) == typeof(string) && value is Java.Lang.String)
            {
                result = (T) Convert.ChangeType(((Java.Lang.String) value)?.ToString(), typeof(T));
                return true;
            }

            return false;
        }

        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime ToUniversalDateTime(this Java.Util.Date date)
        {
            // Date.Time counts milliseconds from the Unix epoch, so 86400000 gives one day after
            // it. DateTimeOffset.UtcDateTime returns Kind Utc, matching the UTC value.
            return DateTimeOffset.FromUnixTimeMilliseconds(date.Time).UtcDateTime;
        }

        /// <summary>
        /// new DateTimeOffset(dateTime) uses a zero offset for Kind Utc and the local offset for
        /// Local or Unspecified, so an Unspecified value is read as local time. A UTC value of
        /// 1970-01-02 00:00 becomes 86400000 ms, which ToUniversalDateTime turns back into the same
        /// instant.
        /// </summary>
        public static Java.Util.Date ToNativeDate(this DateTime dateTime)
        {
            DateTimeOffset dateTimeOffset = new DateTimeOffset(dateTime);
            return new Java.Util.Date(dateTimeOffset.ToUnixTimeMilliseconds());
        }
    }
}
