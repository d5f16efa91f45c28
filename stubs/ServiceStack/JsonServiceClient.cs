// Stand-in of ServiceStack.Client (not served here): a JSON client that sends each request DTO to its [Route]
// over HttpWebRequest, whose filters let the caller change the request and read the response headers.
using System.Net;
using System.Text;

namespace ServiceStack;

/// <summary>Sends request DTOs as JSON to <c>baseUrl</c> + their route and reads the JSON response.</summary>
public class JsonServiceClient
{
    private readonly string baseUrl;
    private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

    public JsonServiceClient(string baseUrl)
    {
        this.baseUrl = baseUrl?.TrimEnd('/');
    }

    public string UserAgent { get; set; }

    public TimeSpan? Timeout { get; set; }

    /// <summary>Called with each request before it is sent.</summary>
    public Action<HttpWebRequest> RequestFilter { get; set; }

    /// <summary>Called with each successful response before its body is read.</summary>
    public Action<HttpWebResponse> ResponseFilter { get; set; }

    /// <summary>Called while the response body is read, with the bytes read so far and the total (-1 if unknown).</summary>
    public Action<long, long> OnDownloadProgress { get; set; }

    public void AddHeader(string name, string value)
    {
        this.headers.Add(new KeyValuePair<string, string>(name, value));
    }

    public Task<TResponse> GetAsync<TResponse>(IReturn<TResponse> requestDto)
    {
        return this.SendAsync<TResponse>(HttpMethods.Get, requestDto);
    }

    public Task<TResponse> PostAsync<TResponse>(IReturn<TResponse> requestDto)
    {
        return this.SendAsync<TResponse>(HttpMethods.Post, requestDto);
    }

    public Task PostAsync(IReturnVoid requestDto)
    {
        return this.SendAsync<byte[]>(HttpMethods.Post, requestDto);
    }

    public Task DeleteAsync(IReturnVoid requestDto)
    {
        return this.SendAsync<byte[]>(HttpMethods.Delete, requestDto);
    }

    private async Task<TResponse> SendAsync<TResponse>(string httpMethod, object requestDto)
    {
        var hasBody = RestRoute.HasBody(httpMethod);
        var url = this.baseUrl + RestRoute.ToUrl(requestDto, httpMethod, withQuery: !hasBody, out _);

        var request = WebRequest.CreateHttp(url);
        request.Method = httpMethod;
        request.Accept = MimeTypes.Json;
        if (this.UserAgent != null)
        {
            request.UserAgent = this.UserAgent;
        }

        if (this.Timeout.HasValue)
        {
            request.Timeout = (int)this.Timeout.Value.TotalMilliseconds;
        }

        foreach (var header in this.headers)
        {
            request.Headers[header.Key] = header.Value;
        }

        this.RequestFilter?.Invoke(request);

        if (hasBody)
        {
            var body = Encoding.UTF8.GetBytes(RestRoute.ToJson(requestDto));
            request.ContentType = MimeTypes.Json;
            using var requestStream = await request.GetRequestStreamAsync();
            await requestStream.WriteAsync(body);
        }

        HttpWebResponse response;
        try
        {
            response = (HttpWebResponse)await request.GetResponseAsync();
        }
        catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
        {
            using (errorResponse)
            {
                var errorBody = await ReadBodyAsync(errorResponse, null);
                throw RestRoute.CreateException((int)errorResponse.StatusCode, errorResponse.StatusDescription, errorBody);
            }
        }

        using (response)
        {
            this.ResponseFilter?.Invoke(response);
            var body = await ReadBodyAsync(response, this.OnDownloadProgress);
            return RestRoute.ReadResponse<TResponse>(body);
        }
    }

    private static async Task<byte[]> ReadBodyAsync(HttpWebResponse response, Action<long, long> progress)
    {
        using var stream = response.GetResponseStream();
        using var buffer = new MemoryStream();
        var chunk = new byte[81920];
        int read;
        while ((read = await stream.ReadAsync(chunk)) > 0)
        {
            buffer.Write(chunk, 0, read);
            progress?.Invoke(buffer.Length, response.ContentLength);
        }

        return buffer.ToArray();
    }
}
