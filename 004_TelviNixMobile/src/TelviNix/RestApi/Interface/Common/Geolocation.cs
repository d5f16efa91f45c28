/*
 * A position reading with latitude, longitude, accuracy, optional altitude and measurement time,
 * serialized by data contract in that member order; Altitude is nullable and stays null when
 * absent.
 */
using System;
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract]
    public class Geolocation
    {
        [DataMember(Order = 0)]
        public float Latitude { get; set; }

        [DataMember(Order = 1)]
        public float Longitude { get; set; }

        [DataMember(Order = 2)]
        public float Accuracy { get; set; }

        [DataMember(Order = 3)]
        public float? Altitude { get; set; }

        [DataMember(Order = 4)]
        public DateTime MeasurementDate { get; set; }
    }
}
