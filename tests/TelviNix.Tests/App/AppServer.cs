using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Tests.App;

/// <summary>
/// The app's server on 127.0.0.1 and a free port, over HTTPS (the app calls https://host/api/ only):
/// each request is recorded and answered by the test's handler with a status and a JSON body. While
/// it runs, the process accepts its self-signed certificate and leaves any other to the app's
/// CertificateValidation.
/// </summary>
public sealed class AppServer : IDisposable
{
    private static readonly Lazy<X509Certificate2> Certificate = new(CreateCertificate);

    private readonly TcpListener listener = new(IPAddress.Loopback, 0);
    private readonly Func<string, (int Status, string Json)> handler;
    private readonly RemoteCertificateValidationCallback previous = ServicePointManager.ServerCertificateValidationCallback;

    /// <param name="handler">Answers a request, given as "METHOD /path?query".</param>
    public AppServer(Func<string, (int Status, string Json)> handler)
    {
        this.handler = handler;
        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
            certificate?.GetCertHashString() == Certificate.Value.GetCertHashString()
            || CertificateValidation.ServerCertificateValidationCallback(sender, certificate, chain, errors);
        listener.Start();
        _ = AcceptAsync();
    }

    /// <summary>The value of the app's server setting (host name) that points at this server.</summary>
    public string Hostname => $"127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";

    /// <summary>The requests so far: "METHOD /path?query" and the body.</summary>
    public List<(string Request, string Body)> Requests { get; } = new();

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
            var reader = new StreamReader(ssl, Encoding.UTF8, false, 1, leaveOpen: true);
            var start = (await reader.ReadLineAsync()).Split(' ');
            var length = 0;
            for (var line = await reader.ReadLineAsync(); !string.IsNullOrEmpty(line); line = await reader.ReadLineAsync())
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    length = int.Parse(line[15..].Trim());
                }
            }

            var body = new char[length];
            for (var read = 0; read < length;)
            {
                read += await reader.ReadAsync(body.AsMemory(read));
            }

            var request = start[0] + " " + Uri.UnescapeDataString(start[1]);
            lock (Requests)
            {
                Requests.Add((request, new string(body)));
            }

            var (status, json) = handler(request);
            var bytes = Encoding.UTF8.GetBytes(json ?? string.Empty);
            var head = $"HTTP/1.1 {status} {(HttpStatusCode)status}\r\nContent-Type: application/json\r\n" +
                       $"Content-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
            await ssl.WriteAsync(Encoding.ASCII.GetBytes(head));
            await ssl.WriteAsync(bytes);
        }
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
}
