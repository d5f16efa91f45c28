/*
 * Sets ServiceStack.Text's global JSON settings to camel-case names and ISO 8601 dates in UTC, and
 * hooks DateTime and nullable DateTime serialization so values are relabelled as UTC.
 */
using System;
using ServiceStack.Text;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Api;

public static class ApiConfig
{
    public static void Configure()
    {
        JsConfig.TextCase = TextCase.CamelCase;
        JsConfig.DateHandler = DateHandler.ISO8601;
        JsConfig.AlwaysUseUtc = true;
        JsConfig<DateTime>.OnSerializingFn = ConvertToUtc;
        JsConfig<DateTime?>.OnSerializingFn = ConvertToUtc;
        JsConfig<AssetResultAssetStatus?>.OnDeserializedFn = null;
    }

    /// <summary>
    /// Keeps the tick count and only changes the kind, so a local 09:00 is written as 09:00Z rather
    /// than being shifted by an offset.
    /// </summary>
    static DateTime ConvertToUtc(DateTime dateTime) => new(dateTime.Ticks, DateTimeKind.Utc);
    static DateTime? ConvertToUtc(DateTime? dateTime) => dateTime.HasValue ? ConvertToUtc(dateTime.Value) : null;
}
