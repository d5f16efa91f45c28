/*
 * The same position fields as Geolocation, as a plain class without data-contract ordering.
 */
using System;

namespace TelviNix.RestApi.Interface.Common
{
	public class GeolocationResponse
	{
		public float Latitude { get; set; }

		public float Longitude { get; set; }

		public float Accuracy { get; set; }

		public float? Altitude { get; set; }

        public DateTime MeasurementDate { get; set; }
	}
}
