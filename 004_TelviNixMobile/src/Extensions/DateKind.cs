/*
 * Date precision kinds, from full date-time down to year only, plus Unknown.
 */
namespace TelviNix.Mobile.Extensions;

public enum DateKind
{
    DateTime,
    WeekYear,
    MonthYear,
    Year,
    Unknown
}
