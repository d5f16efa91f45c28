// Stand-in of the app's server: finds the request type of each call by the [Route] attributes of 004's request
// types (and /json/reply/{Name}, where the app's client sends a type without one, or one whose route it can't fill), fills it from the path, the
// query, the JSON body or the form, checks the token and answers with the Api method that takes that type.
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using ServiceStack;
using ServiceStack.Text;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Server;

internal sealed class RouteTable
{
    /// <summary>The request types that need no token: signing in and out.</summary>
    private static readonly Type[] Anonymous = [typeof(CreateBasicToken), typeof(CreateBasicTokenFromOAuth), typeof(SingleSignOnDetailsRequest), typeof(ExpireToken)];

    private readonly Api api;
    private readonly List<(string Verb, Regex Path, Type Request, int Literals)> routes = new();
    private readonly Dictionary<Type, MethodInfo> handlers;

    public RouteTable(Api api)
    {
        this.api = api;
        handlers = typeof(Api).GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == "Handle" && m.GetParameters().Length == 1)
            .ToDictionary(m => m.GetParameters()[0].ParameterType);

        foreach (var type in handlers.Keys)
        {
            var attributes = type.GetCustomAttributes<RouteAttribute>().ToList();
            foreach (var route in attributes)
            {
                var pattern = Regex.Replace(Regex.Escape(route.Path).Replace(@"\{", "{"), @"\{([^}*]+)\*?}", "(?<$1>[^/]+)");
                var literals = route.Path.Split('/').Count(s => s.Length > 0 && !s.StartsWith('{'));
                routes.Add((route.Verbs?.ToUpperInvariant(), new Regex($"^{pattern}$", RegexOptions.IgnoreCase), type, literals));
            }

            // Every request type also answers at /json/reply/{Name}, where the client sends one whose routes' variables
            // it can't all fill.
            routes.Add((null, new Regex($"^/json/reply/{type.Name}$", RegexOptions.IgnoreCase), type, 3));
        }

        routes.Sort((a, b) => b.Literals.CompareTo(a.Literals));
    }

    public async Task Serve(HttpContext context)
    {
        var path = "/" + (string)context.Request.RouteValues["path"];
        var verb = context.Request.Method.ToUpperInvariant();
        var match = routes.Select(r => (r.Request, Match: r.Path.Match(path), r.Verb))
            .FirstOrDefault(r => r.Match.Success && (r.Verb == null || r.Verb.Split(',', ' ').Contains(verb)));
        try
        {
            if (match.Request == null)
            {
                throw new ApiException(404, "NotFound", $"No route {verb} {path}");
            }

            var request = await Bind(context.Request, match.Request, match.Match);
            var handler = handlers[match.Request];
            object result;
            lock (api.Store)
            {
                api.User = Anonymous.Contains(match.Request) ? null : api.Authenticate(context.Request.Headers["X-Token"]);
                // A refused request changes nothing: the store goes back to what it was before it.
                var before = verb == "GET" ? null : JsonSerializer.SerializeToString(api.Store);
                try
                {
                    result = handler.Invoke(api, [request]);
                }
                catch when (before != null)
                {
                    api.Store.Restore(before);
                    throw;
                }

                if (verb != "GET")
                {
                    api.Store.Save();
                }
            }

            await Write(context.Response, 200, result);
        }
        catch (Exception ex)
        {
            // A refusal has its own status and code; anything else is the server's fault, with its message.
            var error = (ex as TargetInvocationException)?.InnerException ?? ex;
            var refusal = error as ApiException ?? new ApiException(500, error.GetType().Name, error.Message);
            await Write(context.Response, refusal.Status, new ErrorResponse { ResponseStatus = new ResponseStatus { ErrorCode = refusal.Code, Message = refusal.Message } });
        }
    }

    private static async Task Write(HttpResponse response, int status, object result)
    {
        response.StatusCode = status;
        if (result is byte[] bytes)
        {
            response.ContentType = MimeTypes.Binary;
            await response.Body.WriteAsync(bytes);
        }
        else if (result != null)
        {
            response.ContentType = MimeTypes.Json;
            await response.WriteAsync(JsonSerializer.SerializeToString(result, result.GetType()), Encoding.UTF8);
        }
    }

    /// <summary>
    /// The request as the app's client sends it: a JSON body (or form fields and files) for POST, PUT and PATCH,
    /// else query fields; the path's variables in every case. Values outside the body are JSV (lists comma-separated).
    /// </summary>
    private async Task<object> Bind(HttpRequest http, Type type, Match match)
    {
        object request;
        var fields = new List<KeyValuePair<string, string>>();
        if (http.HasFormContentType)
        {
            var form = await http.ReadFormAsync();
            request = Activator.CreateInstance(type);
            fields.AddRange(form.Select(f => KeyValuePair.Create(f.Key, (string)f.Value)));
            api.UploadedFiles = form.Files.ToList();
        }
        else if (http.ContentLength > 0 || http.Method is "POST" or "PUT" or "PATCH")
        {
            using var reader = new StreamReader(http.Body, Encoding.UTF8);
            var body = await reader.ReadToEndAsync();
            request = (string.IsNullOrWhiteSpace(body) ? null : JsonSerializer.DeserializeFromString(body, type)) ?? Activator.CreateInstance(type);
        }
        else
        {
            request = Activator.CreateInstance(type);
        }

        fields.AddRange(http.Query.Select(q => KeyValuePair.Create(q.Key, (string)q.Value)));
        fields.AddRange(match.Groups.Cast<Group>().Where(g => g.Success && !int.TryParse(g.Name, out _))
            .Select(g => KeyValuePair.Create(g.Name, Uri.UnescapeDataString(g.Value))));
        var properties = type.GetProperties().Where(p => p.CanWrite).ToList();
        foreach (var (name, value) in fields)
        {
            var property = properties.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (property != null)
            {
                property.SetValue(request, property.PropertyType == typeof(string) ? value : TypeSerializer.DeserializeFromString(value, property.PropertyType));
            }
        }

        return request;
    }

    private sealed class ErrorResponse
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}

/// <summary>A refused request: its HTTP status and the error code and message of its ResponseStatus.</summary>
public sealed class ApiException(int status, string code, string message) : Exception(message)
{
    public int Status { get; } = status;

    public string Code { get; } = code;
}
