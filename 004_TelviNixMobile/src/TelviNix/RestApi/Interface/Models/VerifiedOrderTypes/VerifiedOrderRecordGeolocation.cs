/*
 * A position reading for a verified order, with Geolocation's fields but no data-contract
 * attributes.
 */
namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes;

public class VerifiedOrderRecordGeolocation
{
    public float Latitude { get; set; }

    public float Longitude { get; set; }

    public float Accuracy { get; set; }

    public float? Altitude { get; set; }

    public DateTime MeasurementDate { get; set; }
}
