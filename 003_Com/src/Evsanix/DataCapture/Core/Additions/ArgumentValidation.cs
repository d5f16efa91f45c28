using System;

namespace Evsanix.DataCapture.Core.Additions
{
    /// <summary>
    /// Argument checks for the managed additions of the SDK.
    /// </summary>
    public static class ArgumentValidation
    {
        /// <summary>
        /// Returns <paramref name="value"/>; throws an <see cref="ArgumentNullException"/> for
        /// <paramref name="paramName"/> when it is null.
        /// </summary>
        public static T RequireNotNull<T>(T value, string paramName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(paramName);
            }

            return value;
        }

        /// <summary>
        /// Returns <paramref name="value"/> when <paramref name="condition"/> holds for it; otherwise
        /// throws an <see cref="ArgumentException"/> for <paramref name="paramName"/> with <paramref name="message"/>.
        /// </summary>
        public static T RequireCondition<T>(T value, Func<T, bool> condition, string paramName, string message)
        {
            if (!condition(value))
            {
                throw new ArgumentException(message, paramName);
            }

            return value;
        }
    }
}
