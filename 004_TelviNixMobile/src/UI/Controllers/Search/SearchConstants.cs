/*
 * Search tuning: a 200-item limit for showing the full list, a one-second delay, and a
 * two-character minimum to trigger a search.
 */
namespace TelviNix.Mobile.UI.Controllers.Search
{
    public static class SearchConstants
    {
        public const int MaxItemsToDisplayFullList = 200;
        public const int SearchDelayInMilliseconds = 1000;
        public const int MinimumCharsToTriggerSearch = 2;
    }
}
