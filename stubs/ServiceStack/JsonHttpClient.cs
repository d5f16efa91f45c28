// Stand-in of ServiceStack.HttpClient (not served here): a client on HttpClient that posts a request DTO with
// files as multipart form data to the DTO's [Route].
using System.Net;
using System.Net.Http.Headers;
using System.Net.Security;

namespace ServiceStack;

/// <summary>Sends request DTOs to <c>baseUrl</c> + their route through an <see cref="HttpClient"/>.</summary>
public class JsonHttpClient
{
    private readonly string baseUrl;
    private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
    private HttpClient httpClient;

    public JsonHttpClient(string baseUrl)
    {
        this.baseUrl = baseUrl?.TrimEnd('/');
    }

    /// <summary>
    /// The HttpClient that sends the requests (its Timeout may be set before the first one). It checks the server's
    /// certificate with the process's ServicePointManager callback, as JsonServiceClient's HttpWebRequest does.
    /// </summary>
    public HttpClient GetHttpClient()
    {
        return this.httpClient ??= new HttpClient(new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) =>
                ServicePointManager.ServerCertificateValidationCallback?.Invoke(message, certificate, chain, errors) ?? errors == SslPolicyErrors.None
        });
    }

    public void AddHeader(string name, string value)
    {
        this.headers.Add(new KeyValuePair<string, string>(name, value));
    }

    /// <summary>Posts the request's properties as form fields and the files as file parts, and reads the response.</summary>
    public async Task<TResponse> PostFilesWithRequestAsync<TResponse>(object request, IEnumerable<UploadFile> files, CancellationToken token = default)
    {
        var url = this.baseUrl + RestRoute.ToUrl(request, HttpMethods.Post, withQuery: false, out var pathProperties);
        using var content = new MultipartFormDataContent();
        foreach (var field in RestRoute.GetFields(request, pathProperties, skipDefaults: false))
        {
            content.Add(new StringContent(field.Value), field.Key);
        }

        var index = 0;
        foreach (var file in files)
        {
            var fileContent = new StreamContent(file.Stream);
            if (file.ContentType != null)
            {
                fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType);
            }

            content.Add(fileContent, "upload" + index++, file.FileName);
        }

        using var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
        if (!this.headers.Any(h => h.Key.Equals("Accept", StringComparison.OrdinalIgnoreCase)))
        {
            message.Headers.Accept.ParseAdd(MimeTypes.Json);
        }

        foreach (var header in this.headers)
        {
            message.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }

        using var response = await this.GetHttpClient().SendAsync(message, token);
        var body = await response.Content.ReadAsByteArrayAsync(token);
        if (!response.IsSuccessStatusCode)
        {
            throw RestRoute.CreateException((int)response.StatusCode, response.ReasonPhrase, body);
        }

        return RestRoute.ReadResponse<TResponse>(body);
    }
}
