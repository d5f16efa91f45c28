// Stand-in of Microsoft.Azure.NotificationHubs (not served here): the members that the core calls.
// Talks to the hub's REST installations API with a shared access signature made from the connection string.
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Microsoft.Azure.NotificationHubs
{
    /// <summary>
    /// Creates, reads and deletes installations on one notification hub.
    /// </summary>
    public class NotificationHubClient
    {
        private const string ApiVersion = "2015-01";
        private static readonly TimeSpan TokenLifetime = TimeSpan.FromMinutes(20);
        // The hub's certificate is checked with the process's ServicePointManager callback, as the app's server's is.
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) =>
                System.Net.ServicePointManager.ServerCertificateValidationCallback?.Invoke(message, certificate, chain, errors) ?? errors == System.Net.Security.SslPolicyErrors.None
        });
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
        };

        private readonly Uri hubUri;
        private readonly string keyName;
        private readonly string key;

        /// <summary>
        /// The connection string holds "Endpoint=sb://NAMESPACE.servicebus.windows.net/;
        /// SharedAccessKeyName=...;SharedAccessKey=..."; the hub is reached over HTTPS at the endpoint's
        /// host (and port, where it names one).
        /// </summary>
        public NotificationHubClient(string connectionString, string notificationHubPath)
        {
            var parts = (connectionString ?? string.Empty)
                .Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=', 2))
                .Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);

            if (!parts.TryGetValue("Endpoint", out var endpoint) || !parts.TryGetValue("SharedAccessKeyName", out this.keyName) || !parts.TryGetValue("SharedAccessKey", out this.key))
            {
                throw new ArgumentException("The connection string needs Endpoint, SharedAccessKeyName and SharedAccessKey.", nameof(connectionString));
            }

            if (string.IsNullOrWhiteSpace(notificationHubPath))
            {
                throw new ArgumentException("A hub name is needed.", nameof(notificationHubPath));
            }

            var builder = new UriBuilder(endpoint) { Scheme = Uri.UriSchemeHttps };
            builder.Path = builder.Path.TrimEnd('/') + "/" + notificationHubPath;
            this.hubUri = builder.Uri;
        }

        public async Task CreateOrUpdateInstallationAsync(Installation installation)
        {
            using var request = this.CreateRequest(HttpMethod.Put, installation.InstallationId);
            request.Content = JsonContent.Create(installation, options: JsonOptions);
            using var response = await Http.SendAsync(request).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
        }

        public async Task<Installation> GetInstallationAsync(string installationId)
        {
            using var request = this.CreateRequest(HttpMethod.Get, installationId);
            using var response = await Http.SendAsync(request).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<Installation>(JsonOptions).ConfigureAwait(false);
        }

        public async Task DeleteInstallationAsync(string installationId)
        {
            using var request = this.CreateRequest(HttpMethod.Delete, installationId);
            using var response = await Http.SendAsync(request).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
        }

        private HttpRequestMessage CreateRequest(HttpMethod method, string installationId)
        {
            if (string.IsNullOrEmpty(installationId))
            {
                throw new ArgumentException("An installation id is needed.", nameof(installationId));
            }

            var uri = new Uri($"{this.hubUri.AbsoluteUri}/installations/{Uri.EscapeDataString(installationId)}?api-version={ApiVersion}");
            var request = new HttpRequestMessage(method, uri);
            request.Headers.TryAddWithoutValidation("Authorization", this.CreateSasToken());
            return request;
        }

        /// <summary>
        /// A shared access signature for the hub, signed with the key and valid for a short time.
        /// </summary>
        private string CreateSasToken()
        {
            var resource = Uri.EscapeDataString(this.hubUri.AbsoluteUri.ToLowerInvariant());
            var expiry = DateTimeOffset.UtcNow.Add(TokenLifetime).ToUnixTimeSeconds();
            using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(this.key));
            var signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(resource + "\n" + expiry)));
            return $"SharedAccessSignature sr={resource}&sig={Uri.EscapeDataString(signature)}&se={expiry}&skn={Uri.EscapeDataString(this.keyName)}";
        }
    }
}
