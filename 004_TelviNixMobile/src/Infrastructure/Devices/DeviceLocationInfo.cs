/*
 * Works out how far away, and in which compass direction, a target point lies from the device. The
 * great-circle distance comes from the haversine formula, and the initial bearing is turned into
 * one of eight localized compass points. The distance is then converted to miles or kilometres
 * according to the preferences manager's distance unit.
 */
using System;
using TelviNix.Mobile.Infrastructure.Interfaces;
using loc = TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Infrastructure.Devices
{
    public class DeviceLocationInfo : IDeviceLocationInfo
    {
        private readonly IPreferencesManager preferencesManager = null;

        public DeviceLocationInfo(IPreferencesManager preferencesManager)
        {
            this.preferencesManager = preferencesManager;
        }

        public DistanceAndDirection CalculateDistanceAndDirection(double deviceLat, double deviceLong, double orderLat, double orderLong)
        {
            // Calculate distance
            const double R = 6371e3;   // Earth's radius in meters
            // Converts degrees to radians for the trigonometric functions.
            var phi1 = Math.PI * deviceLat / 180;
            var phi2 = Math.PI * orderLat / 180;
            var psi1 = Math.PI * deviceLong / 180;
            var psi2 = Math.PI * orderLong / 180;
            var deltaPhi = phi2 - phi1;
            var deltaPsi = psi2 - psi1;

            // Haversine term: the square of half the chord length between the points, with a
            // between 0 and 1.
            var a = (Math.Sin(deltaPhi / 2.0) * Math.Sin(deltaPhi / 2.0)) + (Math.Cos(phi1) * Math.Cos(phi2) * Math.Sin(deltaPsi / 2.0) * Math.Sin(deltaPsi / 2.0));
            var c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));    // Angular distance in radians
            var d = R * c;      // Distance in metres

            // Calculate direction
            var y = Math.Sin(psi2 - psi1) * Math.Cos(phi2);
            // Initial bearing from the device to the target: atan2 of these terms gives 0 for
            // north and π/2 for east.
            var x = (Math.Cos(phi1) * Math.Sin(phi2)) - (Math.Sin(phi1) * Math.Cos(phi2) * Math.Cos(psi2 - psi1));
            var radians = Math.Atan2(y, x);     // Radians between 0 and Pi up to 0 and -Pi
            // Adding 2π and taking the remainder maps negative bearings into [0, 2π), so -π/2
            // (west) becomes 3π/2.
            radians = (radians + (2 * Math.PI)) % (2 * Math.PI);    // Radians between 0 and 2PI

            string[] compassDirections = new string[]
            {
                loc.NorthShort,      // North, 0 rad
                loc.NorthEastShort,  // NE,    ~0.785 rad
                loc.EastShort,   // E,     ~1.571 rad
                loc.SouthEastShort,   // SE,    ~2.356 rad
                loc.SouthShort,      // South, ~3.142 rad
                loc.SouthWestShort,   // SW,    ~3.927 rad
                loc.WestShort,   // W,     ~4.712 rad
                loc.NorthWestShort,    // NW,    ~5.497 rad
                loc.NorthShort,      // North, but pointing the same way as 0 rad
            };

            // Each sector spans π/4 (45°), and rounding picks the nearest point. A bearing of 350°
            // (about 6.11 rad) gives 7.78, which rounds to 8, so the array ends with a second
            // North.
            var index = (int)Math.Round(radians / (Math.PI / 4));
            var direction = compassDirections[index];

            var result = new DistanceAndDirection
            {
                Direction = direction
            };

            // Only "miles" and "kilometers" set a distance; any other unit leaves Distance and the
            // unit labels at their defaults.
            switch (this.preferencesManager.DistanceUom)
            {
                case "miles":
                    result.Distance = ConvertMetersToMiles((decimal)d);
                    result.DistanceUnit = loc.Miles;
                    result.DistanceAbbreviation = loc.MilesAbbreviation;
                    break;

                case "kilometers":
                    result.Distance = ConvertMetersToKilometers((decimal)d);
                    result.DistanceUnit = loc.Kilometers;
                    result.DistanceAbbreviation = loc.KilometerAbbreviation;
                    break;
            }

            return result;
        }

        private static decimal ConvertMetersToKilometers(decimal meters)
        {
            // Rounds to two decimal places, and decimal Math.Round rounds half to even.
            return Math.Round(meters / 1000, 2);
        }

        private static decimal ConvertMetersToMiles(decimal meters)
        {
            // 1609.344 metres make one international mile, so 5000 m gives 3.11.
            return Math.Round((meters / 1609.344M), 2);
        }
    }
}
