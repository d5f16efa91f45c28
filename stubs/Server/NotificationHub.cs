// Stand-in of the app's notification hub (its REST installations API, which can't be had here), served beside the
// server at https://<host name>/<hub name>/installations/{id}: it keeps each device's installation in the store, for
// requests signed with the hub's listen key. The server hands the app the hub's name and listen connection string in
// the Secret- headers of the database downloads.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace TelviNix.Server;

public sealed class NotificationHub(Store store, string hostname)
{
    public const string Name = "telvinix";
    private const string KeyName = "DefaultListenSharedAccessSignature";
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    private readonly string key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

    public string ListenConnectionString => $"Endpoint=sb://{hostname}/;SharedAccessKeyName={KeyName};SharedAccessKey={key}";

    /// <summary>A database handed out carries the hub's settings in its Secret- headers.</summary>
    public Task HandSettings(HttpContext context, RequestDelegate next)
    {
        if (context.Request.Path.StartsWithSegments("/api/mobiledatabases"))
        {
            context.Response.OnStarting(() =>
            {
                if (context.Response.StatusCode == StatusCodes.Status200OK)
                {
                    context.Response.Headers["Secret-AzureNotificationHubName"] = Name;
                    context.Response.Headers["Secret-AzureNotificationHubListenConnectionString"] = ListenConnectionString;
                }

                return Task.CompletedTask;
            });
        }

        return next(context);
    }

    /// <summary>PUT creates or replaces the installation, GET reads it, DELETE removes it.</summary>
    public async Task<IResult> Serve(HttpContext context, string id)
    {
        if (!Signed(context.Request.Headers.Authorization))
        {
            return Results.Unauthorized();
        }

        if (context.Request.Method == HttpMethods.Put)
        {
            var installation = await JsonSerializer.DeserializeAsync<HubInstallation>(context.Request.Body, Json);
            if (installation?.InstallationId != id || string.IsNullOrEmpty(installation.PushChannel))
            {
                return Results.BadRequest();
            }

            lock (store)
            {
                store.Installations.RemoveAll(i => i.InstallationId == id);
                store.Installations.Add(installation);
                store.Save();
            }

            return Results.Ok();
        }

        lock (store)
        {
            var installation = store.Installations.FirstOrDefault(i => i.InstallationId == id);
            if (context.Request.Method == HttpMethods.Get)
            {
                return installation == null ? Results.NotFound() : Results.Json(installation, Json);
            }

            store.Installations.Remove(installation);
            store.Save();
            return Results.NoContent();
        }
    }

    /// <summary>
    /// A shared access signature of the listen key for this hub that has not expired: "SharedAccessSignature
    /// sr=(escaped hub URI)&amp;sig=(escaped HMAC-SHA256 of sr, a line feed and se)&amp;se=(expiry, Unix seconds)&amp;skn=(key name)".
    /// </summary>
    private bool Signed(string authorization)
    {
        const string Scheme = "SharedAccessSignature ";
        if (authorization?.StartsWith(Scheme) != true)
        {
            return false;
        }

        var parts = authorization[Scheme.Length..].Split('&').Select(p => p.Split('=', 2)).Where(p => p.Length == 2)
            .ToDictionary(p => p[0], p => p[1]);
        if (!parts.TryGetValue("sr", out var resource) || !parts.TryGetValue("sig", out var signature)
            || !parts.TryGetValue("se", out var expiry) || !long.TryParse(expiry, out var expires)
            || parts.GetValueOrDefault("skn") != KeyName || expires < DateTimeOffset.UtcNow.ToUnixTimeSeconds()
            || !Uri.UnescapeDataString(resource).Equals($"https://{hostname}/{Name}", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key));
        var expected = hmac.ComputeHash(Encoding.UTF8.GetBytes(resource + "\n" + expiry));
        return CryptographicOperations.FixedTimeEquals(expected, Convert.FromBase64String(Uri.UnescapeDataString(signature)));
    }
}

/// <summary>A device registered on the hub: its push channel and the tags that pushes reach it by.</summary>
public sealed class HubInstallation
{
    public string InstallationId { get; set; }
    public string PushChannel { get; set; }
    public string Platform { get; set; }
    public DateTime? ExpirationTime { get; set; }
    public List<string> Tags { get; set; }
}
