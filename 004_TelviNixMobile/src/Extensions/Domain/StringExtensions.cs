/*
 * Maps missing text to the localized not-set label and sorts server error codes into
 * authentication groups.
 */
using System;

using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Extensions.Domain
{
    public static class StringExtensions
    {
        public static string ValueOrNotSet(this string value)
        {
            return value.DoesNotHaveValue() ? LocalizableStrings.NotSet : value;
        }

        /// <summary>
        /// Exact, case-sensitive matches. Unauthorized and UserLockedOut belong both here and to
        /// IsUserLockedOutError, while the three credential and token codes form
        /// IsInvalidOrExpiredAuthError. Null returns false.
        /// </summary>
        public static bool IsUnauthorizedError(this string errorDescription)
        {
            return errorDescription == "InvalidCredentials"
                || errorDescription == "InvalidToken"
                || errorDescription == "ExpiredToken"
                || errorDescription == "UserLockedOut"
                || errorDescription == "Unauthorized";
        }

        public static bool IsUserLockedOutError(this string errorDescription)
        {
            return errorDescription == "Unauthorized"
                || errorDescription == "UserLockedOut";
        }

        public static bool IsInvalidOrExpiredAuthError(this string errorDescription)
        {
            return errorDescription == "InvalidCredentials"
                || errorDescription == "InvalidToken"
                || errorDescription == "ExpiredToken";
        }
    }
}
