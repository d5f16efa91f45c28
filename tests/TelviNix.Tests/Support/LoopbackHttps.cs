using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Tests.Support;

/// <summary>
/// The app's server on 127.0.0.1 and a free port, over HTTPS (the app's server address is always
/// https://host/api/, which HttpListener cannot serve here). Each request is recorded and answered
/// by the test's handler with a status, a JSON body and any headers. While it runs, the process
/// accepts its self-signed certificate and leaves every other one to the app's CertificateValidation.
/// </summary>
public sealed class LoopbackHttps : IDisposable
{
    private static readonly Lazy<X509Certificate2> Certificate = new(CreateCertificate);

    private readonly TcpListener listener = new(IPAddress.Loopback, 0);
    private readonly Func<Request, Response> handler;
    private readonly RemoteCertificateValidationCallback previous;

    public LoopbackHttps(Func<Request, Response> handler)
    {
        this.handler = handler;
        previous = ServicePointManager.ServerCertificateValidationCallback;
        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
            certificate?.GetCertHashString() == Certificate.Value.GetCertHashString()
            || CertificateValidation.ServerCertificateValidationCallback(sender, certificate, chain, errors);
        listener.Start();
        _ = AcceptAsync();
    }

    /// <summary>The value of the app's host name setting that points at this server.</summary>
    public string Hostname => $"127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";

    public List<Request> Requests { get; } = new();

    public void Dispose()
    {
        listener.Stop();
        ServicePointManager.ServerCertificateValidationCallback = previous;
    }

    private async Task AcceptAsync()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }

            _ = ServeAsync(client);
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        using (client)
        using (var ssl = new SslStream(client.GetStream()))
        {
            await ssl.AuthenticateAsServerAsync(Certificate.Value);
            var request = await ReadRequestAsync(ssl);
            lock (Requests)
            {
                Requests.Add(request);
            }

            var response = handler(request);
            var body = Encoding.UTF8.GetBytes(response.Body ?? string.Empty);
            var head = new StringBuilder($"HTTP/1.1 {response.Status} {(HttpStatusCode)response.Status}\r\n")
                .Append("Content-Type: application/json\r\n")
                .Append($"Content-Length: {body.Length}\r\nConnection: close\r\n");
            foreach (var (name, value) in response.Headers)
            {
                head.Append($"{name}: {value}\r\n");
            }

            await ssl.WriteAsync(Encoding.ASCII.GetBytes(head.Append("\r\n").ToString()));
            await ssl.WriteAsync(body);
            await ssl.FlushAsync();
        }
    }

    private static async Task<Request> ReadRequestAsync(Stream stream)
    {
        var buffer = new List<byte>();
        var one = new byte[1];
        while (!(buffer.Count >= 4 && buffer[^4] == '\r' && buffer[^3] == '\n' && buffer[^2] == '\r' && buffer[^1] == '\n'))
        {
            if (await stream.ReadAsync(one) == 0)
            {
                break;
            }

            buffer.Add(one[0]);
        }

        var lines = Encoding.ASCII.GetString(buffer.ToArray()).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
        var start = lines[0].Split(' ');
        var headers = lines.Skip(1).Select(l => l.Split(':', 2))
            .ToDictionary(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);
        var body = new byte[headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
        for (var read = 0; read < body.Length;)
        {
            read += await stream.ReadAsync(body.AsMemory(read));
        }

        return new Request(start[0], Uri.UnescapeDataString(start[1]), headers, Encoding.UTF8.GetString(body));
    }

    private static X509Certificate2 CreateCertificate()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }

    /// <param name="PathAndQuery">The path and query, unescaped.</param>
    public record Request(string Method, string PathAndQuery, IDictionary<string, string> Headers, string Body);

    public record Response(int Status, string Body, (string Name, string Value)[] Headers)
    {
        /// <summary>A status and a JSON body, with no other header.</summary>
        public static implicit operator Response((int Status, string Body) answer) => new(answer.Status, answer.Body, []);
    }
}
