/*
 * Converts app geolocations into API geolocations with ServiceStack's ConvertTo mapping, leaving
 * out any geolocation that is not set.
 */
using ServiceStack;
using API = TelviNix.RestApi.Interface.Common;
using Model = TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Extensions.Domain;

public static class GeolocationExtensions
{
    public static API.Geolocation ConvertForApi(this Model.Geolocation geolocation)
    {
        return (geolocation != null && !geolocation.IsNotSet()) 
            ? geolocation.ConvertTo<API.Geolocation>()
            : null;
    }
    public static API.Geolocation[] ConvertForApi(this IEnumerable<Model.Geolocation> geolocations)
    {
        // When there is nothing to convert, or no element is set, the result is null rather than
        // an empty array.
        if (geolocations.None())
        {
            return null;
        }

        var list = geolocations.Where(g => g.IsSet()).ToList();

        return list.Any() 
            ? list.ConvertAll<API.Geolocation>()
            : null;
    }
}
