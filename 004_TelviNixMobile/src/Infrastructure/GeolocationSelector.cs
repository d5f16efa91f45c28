using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    /// <summary>
    /// Compares locations to find the "best" one to use.
    /// </summary>
    public class GeolocationSelector : IGeolocationSelector
    {
        /// <summary>
        /// Fixes more than 30 seconds apart are judged by age alone. Fixes closer together are
        /// judged by accuracy.
        /// </summary>
        public const int SignificantTimeDeltaInMilliseconds = 30 * 1000;

        /// <summary>
        /// Determines if supplied location is the best
        /// </summary>
        /// <param name="currentBest">The currentBest location</param>
        /// <param name="updated">The new location</param>
        /// <returns>The best</returns>
        public Geolocation Best(Geolocation currentBest, Geolocation updated)
        {
            // A missing or unset current fix is always replaced, even by an unset update.
            if (currentBest == null || currentBest.IsNotSet())
            {
                return updated ?? Geolocation.NotSet;
            }

            if (updated == null || updated.IsNotSet())
            {
                return currentBest;
            }

            if (updated.IsNewerThan(currentBest))
            {
                if (updated.IsSignificantlyNewerThan(currentBest, SignificantTimeDeltaInMilliseconds))
                {
                    return updated;
                }

                return MostAccurate(currentBest, updated);
            }

            // An update at most 30 seconds older than the current fix can still win if it is at
            // least as accurate.
            return updated.IsSignificantlyOlderThan(currentBest, SignificantTimeDeltaInMilliseconds)
                       ? currentBest
                       : MostAccurate(currentBest, updated);
        }

        private static Geolocation MostAccurate(Geolocation currentBest, Geolocation updated)
        {
            // Ties go to the update.
            return !updated.IsAsAccurateAs(currentBest) ? currentBest : updated;
        }
    }
}
