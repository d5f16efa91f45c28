/*
 * Expands bracketed tokens in a format string into the user's initials, parts of the current local
 * date and time, and fields of the user's default location. Generate tests for each token in a
 * fixed sequence and replaces every occurrence of it with String.Replace. Location tokens go
 * through GetLocation, which substitutes a blank Location when none is found. The clock is read
 * once per call, so all date and time tokens in one result come from the same moment.
 */
using System;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core;

public class DefaultValueFactory
{
    private readonly IPreferencesManager preferencesManager;
    private readonly LocationRepository locationRepository;

    /// <summary>
    /// No token is a substring of another: "[M]" does not occur inside "[MM]" because of the
    /// brackets. The order of the replacements in Generate therefore does not change which token
    /// matches.
    /// </summary>
    private static class ReplacementTokens
    {
        public const string UserInitials = "[UIN]";
        public const string Month = "[M]";
        public const string TwoDigitMonth = "[MM]";
        public const string Day = "[d]";
        public const string TwoDigitDay = "[dd]";
        public const string OneDigitYear = "[y]";
        public const string TwoDigitYear = "[yy]";
        public const string FourDigitYear = "[yyyy]";
        public const string JulianDate = "[J]";
        public const string ThreeDigitJulian = "[JJJ]";
        public const string MonthAsLetter = "[A]";
        public const string MonthAsLetterNoI = "[AI]";
        public const string TwoDigit24HourTime = "[HH]";
        public const string TwoDigit12HourTime = "[hh]";
        public const string TwoDigitMinute = "[mm]";
        public const string AmPm = "[tt]";
        public const string Seconds = "[ss]";
        public const string LocationAccountingCode = "[LOC]";
        public const string LocationLotNumberId = "[LCLT]";
        public const string DeliveryRoutes = "[Route]";
    }

    public DefaultValueFactory(
        IPreferencesManager preferencesManager,
        LocationRepository locationRepository)
    {
        this.preferencesManager = preferencesManager;
        this.locationRepository = locationRepository;
    }

    public string Generate(string format)
    {
        if (format.Contains(ReplacementTokens.UserInitials))
        {
            // Takes the first letter of each name, so "Jane" and "Doe" give "JD". A name without a
            // value passes null to the format call instead of a letter.
            var initials = "{0}{1}".FormatUsing(
                preferencesManager.AuthenticationSession.FirstName.HasValue()
                    ? preferencesManager.AuthenticationSession.FirstName.Substring(0, 1)
                    : null,
                preferencesManager.AuthenticationSession.LastName.HasValue()
                    ? preferencesManager.AuthenticationSession.LastName.Substring(0, 1)
                    : null);

            format = format.Replace(ReplacementTokens.UserInitials, initials);
        }

        // Reads DateTime.Now once, so a call made just before midnight cannot mix the day of one
        // date with the month of the next.
        var now = DateTime.Now;

        if (format.Contains(ReplacementTokens.Month))
        {
            format = format.Replace(ReplacementTokens.Month, now.Month.ToString());
        }

        if (format.Contains(ReplacementTokens.TwoDigitMonth))
        {
            format = format.Replace(ReplacementTokens.TwoDigitMonth, now.Month.ToString("00"));
        }

        if (format.Contains(ReplacementTokens.Day))
        {
            format = format.Replace(ReplacementTokens.Day, now.Day.ToString());
        }

        if (format.Contains(ReplacementTokens.TwoDigitDay))
        {
            format = format.Replace(ReplacementTokens.TwoDigitDay, now.Day.ToString("00"));
        }

        if (format.Contains(ReplacementTokens.OneDigitYear))
        {
            // Takes the fourth character of the year text, so 2024 gives "4". The year must have
            // four digits for this substring to exist.
            format = format.Replace(ReplacementTokens.OneDigitYear, now.Year.ToString().Substring(3, 1));
        }

        if (format.Contains(ReplacementTokens.TwoDigitYear))
        {
            // Takes the last two characters of the year, so 2024 gives "24".
            format = format.Replace(ReplacementTokens.TwoDigitYear, now.Year.ToString().Substring(2, 2));
        }

        if (format.Contains(ReplacementTokens.FourDigitYear))
        {
            format = format.Replace(ReplacementTokens.FourDigitYear, now.Year.ToString());
        }

        if (format.Contains(ReplacementTokens.JulianDate))
        {
            // The day of the year is not padded: February 5 gives "36", while "[JJJ]" below gives
            // "036".
            format = format.Replace(ReplacementTokens.JulianDate, now.DayOfYear.ToString());
        }

        if (format.Contains(ReplacementTokens.ThreeDigitJulian))
        {
            format = format.Replace(ReplacementTokens.ThreeDigitJulian, now.DayOfYear.ToString("000"));
        }

        if (format.Contains(ReplacementTokens.MonthAsLetter))
        {
            // "[A]" and "[AI]" use the same letter table; the second skips "I", so September gives
            // "I" here and "J" below.
            format = format.Replace(ReplacementTokens.MonthAsLetter, GetMonthLetterFor(now.Month, false));
        }

        if (format.Contains(ReplacementTokens.MonthAsLetterNoI))
        {
            format = format.Replace(ReplacementTokens.MonthAsLetterNoI, GetMonthLetterFor(now.Month, true));
        }

        if (format.Contains(ReplacementTokens.TwoDigit24HourTime))
        {
            format = format.Replace(ReplacementTokens.TwoDigit24HourTime, now.Hour.ToString("00"));
        }

        if (format.Contains(ReplacementTokens.TwoDigit12HourTime))
        {
            // Only hours above 12 are reduced, so 15 gives "03" and 12 stays "12".
            format = format.Replace(ReplacementTokens.TwoDigit12HourTime,
                now.Hour > 12 ? (now.Hour - 12).ToString("00") : now.Hour.ToString("00"));
        }

        if (format.Contains(ReplacementTokens.TwoDigitMinute))
        {
            format = format.Replace(ReplacementTokens.TwoDigitMinute, now.Minute.ToString("00"));
        }

        if (format.Contains(ReplacementTokens.Seconds))
        {
            format = format.Replace(ReplacementTokens.Seconds, now.Second.ToString("00"));
        }

        if (format.Contains(ReplacementTokens.AmPm))
        {
            // Hours 12 through 23 count as PM.
            format = format.Replace(ReplacementTokens.AmPm, now.Hour >= 12 ? "PM" : "AM");
        }

        if (format.Contains(ReplacementTokens.LocationAccountingCode))
        {
            // Each location token calls GetLocation separately, so a format with both location
            // tokens queries the repository twice.
            format = format.Replace(ReplacementTokens.LocationAccountingCode, GetLocation().MId);
        }

        if (format.Contains(ReplacementTokens.LocationLotNumberId))
        {
            format = format.Replace(ReplacementTokens.LocationLotNumberId, GetLocation().LotNumberId);
        }

        if (format.Contains(ReplacementTokens.DeliveryRoutes))
        {
            // The route token is removed and leaves empty text.
            format = format.Replace(ReplacementTokens.DeliveryRoutes, "");
        }

        return format;
    }

    /// <summary>
    /// Loads the location whose id is the session's DefaultLocationTId. When no location is found,
    /// a new Location with empty MId and LotNumberId is returned, so location tokens become empty
    /// text instead of null.
    /// </summary>
    private Location GetLocation()
    {
        var tId = preferencesManager.AuthenticationSession.DefaultLocationTId;
        var location = locationRepository.GetLocation(tId);

        if (location == null)
        {
            location = new Location();
            location.MId = string.Empty;
            location.LotNumberId = string.Empty;
        }

        return location;
    }

    /// <summary>
    /// Maps months 1 to 12 to consecutive letters starting at "A". When skipI is true, months 9 to
    /// 12 move one letter forward (September "J" through December "M"), so "I" is never produced.
    /// Any other month throws ArgumentException.
    /// </summary>
    private string GetMonthLetterFor(int month, bool skipI)
    {
        switch (month)
        {
            case 1:
                return "A";
            case 2:
                return "B";
            case 3:
                return "C";
            case 4:
                return "D";
            case 5:
                return "E";
            case 6:
                return "F";
            case 7:
                return "G";
            case 8:
                return "H";
            case 9:
                if (!skipI)
                {
                    return "I";
                }

                return "J";
            case 10:
                if (!skipI)
                {
                    return "J";
                }

                return "K";
            case 11:
                if (!skipI)
                {
                    return "K";
                }

                return "L";
            case 12:
                if (!skipI)
                {
                    return "L";
                }

                return "M";
        }

        throw new ArgumentException("Month is invalid.", "month");
    }
}
