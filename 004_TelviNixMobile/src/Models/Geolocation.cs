using System;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A position fix captured on the device. NotSet stands for "no fix yet": all its values are
    /// left at their defaults.
    /// </summary>
    public class Geolocation
    {
        public static Geolocation NotSet => new Geolocation();

        public float Latitude { get; set; }
        public float Longitude { get; set; }

        /// <summary>
        /// Radius of uncertainty in metres; smaller is more accurate. Null when the fix gave none.
        /// </summary>
        public float? Accuracy { get; set; }
        public float? Altitude { get; set; }
        public DateTime MeasurementDate { get; set; }

        public bool IsNotSet()
        {
            return MeasurementDate == default && Latitude == 0 && Longitude == 0 && Accuracy == null && Altitude == null;
        }

        public bool IsSet()
        {
            return !IsNotSet();
        }

        public bool IsNewerThan(Geolocation other)
        {
            return MeasurementDate > other.MeasurementDate;
        }

        public bool IsSignificantlyNewerThan(Geolocation other, int timeDeltaInMilliseconds)
        {
            return (MeasurementDate - other.MeasurementDate).TotalMilliseconds > timeDeltaInMilliseconds;
        }

        public bool IsSignificantlyOlderThan(Geolocation other, int timeDeltaInMilliseconds)
        {
            return (other.MeasurementDate - MeasurementDate).TotalMilliseconds > timeDeltaInMilliseconds;
        }

        /// <summary>
        /// A fix without an accuracy is never as accurate as one with it; against a fix without
        /// one, any fix is.
        /// </summary>
        public bool IsAsAccurateAs(Geolocation other)
        {
            if (other.Accuracy == null)
            {
                return true;
            }

            return Accuracy != null && Accuracy.Value <= other.Accuracy.Value;
        }
    }
}
