/*
 * Holds the server hostname and API key; BaseUrl derives the HTTPS API root from the hostname.
 */
namespace TelviNix.Mobile.Core.Services
{
    public class ServerConfiguration
    {
        public string Hostname { get; set; }

        public string ApiKey { get; set; }

        public string BaseUrl => $"https://{Hostname}/api/";
    }
}
