using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Tests.UI.Host;

/// <summary>
/// The app's server, on 127.0.0.1 and a free port, over HTTPS (the app's server address is always
/// https://host/api/, which HttpListener cannot serve here). Each request is recorded and answered
/// by the test's handler with a JSON body. While it runs, the process accepts its self-signed
/// certificate and leaves every other one to the app's CertificateValidation.
/// </summary>
public sealed class LoopbackHttps : IDisposable
{
    private static readonly Lazy<X509Certificate2> Certificate = new(CreateCertificate);

    private readonly TcpListener listener = new(IPAddress.Loopback, 0);
    private readonly Func<Request, (int Status, string Body)> handler;
    private readonly RemoteCertificateValidationCallback previous;

    public LoopbackHttps(Func<Request, (int Status, string Body)> handler)
    {
        this.handler = handler;
#pragma warning disable SYSLIB0014
        previous = ServicePointManager.ServerCertificateValidationCallback;
        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
            certificate?.GetCertHashString() == Certificate.Value.GetCertHashString()
            || CertificateValidation.ServerCertificateValidationCallback(sender, certificate, chain, errors);
#pragma warning restore SYSLIB0014
        listener.Start();
        _ = AcceptAsync();
    }

    /// <summary>The value of the app's host name setting that points here.</summary>
    public string Hostname => $"127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";

    public List<Request> Requests { get; } = new();

    public void Dispose()
    {
        listener.Stop();
#pragma warning disable SYSLIB0014
        ServicePointManager.ServerCertificateValidationCallback = previous;
#pragma warning restore SYSLIB0014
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
            var head = new List<byte>();
            var one = new byte[1];
            while (!(head.Count >= 4 && Encoding.ASCII.GetString(head.TakeLast(4).ToArray()) == "\r\n\r\n")
                   && await ssl.ReadAsync(one) > 0)
            {
                head.Add(one[0]);
            }

            var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            var length = lines.Skip(1).Select(l => l.Split(':', 2))
                .Where(p => p[0].Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                .Select(p => int.Parse(p[1])).FirstOrDefault();
            var body = new byte[length];
            for (var read = 0; read < length;)
            {
                read += await ssl.ReadAsync(body.AsMemory(read));
            }

            var start = lines[0].Split(' ');
            var request = new Request(start[0], Uri.UnescapeDataString(start[1]), Encoding.UTF8.GetString(body));
            lock (Requests)
            {
                Requests.Add(request);
            }

            var (status, text) = handler(request);
            var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            await ssl.WriteAsync(Encoding.ASCII.GetBytes(
                $"HTTP/1.1 {status} {(HttpStatusCode)status}\r\nContent-Type: application/json\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n"));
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

    public record Request(string Method, string PathAndQuery, string Body);
}
