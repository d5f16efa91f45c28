/*
 * Selects lower, upper or title casing for converting text.
 */
namespace TelviNix.Mobile.Localization
{
    public enum CaseConversion
    {
        Lower = 0,
        Upper = 1,
        Title = 2
    }
}
