/*
 * Holds a direction, an optional distance, and the unit name and abbreviation for that distance.
 */
using TelviNix.Mobile.Core.Services;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public class DistanceAndDirection
    {
        public string Direction { get; set; }
        public decimal? Distance { get; set; }
        public string DistanceUnit { get; set; }
        public string DistanceAbbreviation { get; set; }
    }
}
