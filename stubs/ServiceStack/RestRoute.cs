// Stand-in of ServiceStack.Client (not served here): how a service client turns a request DTO into a URL and
// reads what the server answers, shared by JsonServiceClient and JsonHttpClient.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using ServiceStack.Text;

namespace ServiceStack;

internal static class RestRoute
{
    private static readonly Regex Variable = new Regex(@"\{([^}*]+)\*?\}", RegexOptions.Compiled);

    /// <summary>
    /// The relative URL of the request for the verb: the [Route] of that verb whose variables all have values
    /// (the one with most variables), filled from the request's properties; without one, /json/reply/{Name}.
    /// The properties that the path does not hold go to the query when <paramref name="withQuery"/>.
    /// </summary>
    public static string ToUrl(object request, string httpMethod, bool withQuery, out ISet<string> pathProperties)
    {
        var type = request.GetType();
        var properties = GetProperties(type);
        string best = null;
        HashSet<string> bestUsed = null;

        foreach (var route in type.GetCustomAttributes<RouteAttribute>(true))
        {
            if (!AllowsVerb(route, httpMethod))
            {
                continue;
            }

            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var complete = true;
            var path = Variable.Replace(route.Path, match =>
            {
                var property = properties.FirstOrDefault(p => p.Name.Equals(match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                var value = property is null ? null : FormatValue(property.GetValue(request));
                if (string.IsNullOrEmpty(value))
                {
                    complete = false;
                    return match.Value;
                }

                used.Add(property.Name);
                return Uri.EscapeDataString(value).Replace("%2C", ",");
            });

            if (complete && (bestUsed is null || used.Count > bestUsed.Count))
            {
                best = path;
                bestUsed = used;
            }
        }

        pathProperties = bestUsed ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var url = best ?? "/json/reply/" + type.Name;
        if (!withQuery)
        {
            return url;
        }

        var query = string.Join("&", GetFields(request, pathProperties, skipDefaults: true)
            .Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
        return query.Length == 0 ? url : url + "?" + query;
    }

    /// <summary>The properties of the request outside <paramref name="exclude"/> with a value, by the name they are sent under.</summary>
    public static IEnumerable<KeyValuePair<string, string>> GetFields(object request, ISet<string> exclude, bool skipDefaults)
    {
        foreach (var property in GetProperties(request.GetType()))
        {
            if (exclude.Contains(property.Name))
            {
                continue;
            }

            var value = property.GetValue(request);
            if (value is null || (skipDefaults && value.GetType().IsValueType && value.Equals(Activator.CreateInstance(value.GetType()))))
            {
                continue;
            }

            var text = FormatValue(value);
            if (text is null)
            {
                continue;
            }

            var name = property.GetCustomAttribute<ApiMemberAttribute>()?.Name
                ?? property.GetCustomAttribute<DataMemberAttribute>()?.Name
                ?? property.Name;
            yield return new KeyValuePair<string, string>(name, text);
        }
    }

    public static bool HasBody(string httpMethod)
    {
        return httpMethod == HttpMethods.Post || httpMethod == HttpMethods.Put || httpMethod == HttpMethods.Patch;
    }

    public static string ToJson(object request)
    {
        return JsonSerializer.SerializeToString(request, request.GetType());
    }

    /// <summary>The response body as <typeparamref name="TResponse"/>: raw for byte[] and string, else read from JSON.</summary>
    public static TResponse ReadResponse<TResponse>(byte[] body)
    {
        if (typeof(TResponse) == typeof(byte[]))
        {
            return (TResponse)(object)body;
        }

        var text = Encoding.UTF8.GetString(body);
        if (typeof(TResponse) == typeof(string))
        {
            return (TResponse)(object)text;
        }

        return string.IsNullOrWhiteSpace(text) ? default : JsonSerializer.DeserializeFromString<TResponse>(text);
    }

    /// <summary>The exception for a non-success response, with the ResponseStatus that its body holds.</summary>
    public static WebServiceException CreateException(int statusCode, string statusDescription, byte[] body)
    {
        var text = body is null ? null : Encoding.UTF8.GetString(body);
        ResponseStatus responseStatus = null;
        try
        {
            responseStatus = string.IsNullOrWhiteSpace(text) ? null : JsonSerializer.DeserializeFromString<ErrorBody>(text)?.ResponseStatus;
        }
        catch (Exception)
        {
            // The body is no JSON (an HTML error page, for example): there is no ResponseStatus.
        }

        return new WebServiceException(responseStatus?.Message ?? statusDescription)
        {
            StatusCode = statusCode,
            StatusDescription = statusDescription,
            ResponseBody = text,
            ResponseStatus = responseStatus
        };
    }

    private static bool AllowsVerb(RouteAttribute route, string httpMethod)
    {
        return string.IsNullOrWhiteSpace(route.Verbs)
            || route.Verbs.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(v => v.Equals(httpMethod, StringComparison.OrdinalIgnoreCase));
    }

    private static PropertyInfo[] GetProperties(Type type)
    {
        return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
            .ToArray();
    }

    private static string FormatValue(object value)
    {
        switch (value)
        {
            case null:
                return null;
            case string text:
                return text;
            case bool flag:
                return flag ? "true" : "false";
            case Enum:
                return value.ToString();
            case DateTime or DateTimeOffset:
                return value.ToJsv();
            case IFormattable formattable:
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            case IEnumerable items when items.Cast<object>().All(IsScalar):
                var parts = items.Cast<object>().Select(FormatValue).ToList();
                return parts.Count == 0 ? null : string.Join(",", parts);
            default:
                return value.ToJsv();
        }
    }

    private static bool IsScalar(object value)
    {
        return value is string or bool or Enum or IFormattable;
    }

    private class ErrorBody
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
