/*
 * Symbol characters for display: a left arrow, a check mark and a star.
 */
namespace TelviNix.Mobile.UI.Constants
{
    public static class UnicodeCharacters
    {
        public const char LeftwardsWhiteArrow = '⇦';
        public const char Checkmark = '✓';
        public const char BlackStar = '★';
    }
}
