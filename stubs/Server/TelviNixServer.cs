// Stand-in of the app's server (the ServiceStack service behind https://<hostname>/api/, which can't be had here):
// a small working replacement on ASP.NET Core, over HTTPS on localhost with a certificate made at each start. Its
// store starts from seed.json in a data folder that each start recreates.
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace TelviNix.Server;

/// <summary>
/// The server, running: started by the console program or, in-process, by the tests; disposing it stops it.
/// </summary>
public sealed class TelviNixServer : IDisposable
{
    /// <summary>The folder of this project (stubs/Server), where seed.json lies.</summary>
    public static readonly string ProjectDirectory = typeof(TelviNixServer).Assembly
        .GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ProjectDirectory").Value;

    private readonly WebApplication app;

    private TelviNixServer(WebApplication app, int port, X509Certificate2 certificate, string dataDirectory, Api api)
    {
        this.app = app;
        Hostname = $"localhost:{port}";
        Certificate = certificate;
        DataDirectory = dataDirectory;
        Api = api;
    }

    /// <summary>The value of the app's host name setting that points at this server ("localhost:port").</summary>
    public string Hostname { get; }

    /// <summary>The self-signed certificate of localhost that the server presents.</summary>
    public X509Certificate2 Certificate { get; }

    public string DataDirectory { get; }

    /// <summary>The server's services and their store.</summary>
    public Api Api { get; }

    /// <summary>
    /// Starts the server on the port (a free one when 0) with its data folder (a new temporary one when null)
    /// made afresh from the seed, and returns once it listens.
    /// </summary>
    public static TelviNixServer Start(int port = 0, string dataDirectory = null)
    {
        dataDirectory ??= Directory.CreateTempSubdirectory("tnx-server-").FullName;
        if (Directory.Exists(dataDirectory))
        {
            Directory.Delete(dataDirectory, true);
        }

        Directory.CreateDirectory(dataDirectory);
        port = port == 0 ? FreePort() : port;
        var certificate = CreateCertificate();
        File.WriteAllText(Path.Combine(dataDirectory, "localhost.crt"), certificate.ExportCertificatePem());

        var api = new Api(Store.Load(Path.Combine(ProjectDirectory, "seed.json"), dataDirectory));
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.AddSingleton<IHostLifetime, ProcessLifetime>();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(port, listen => listen.UseHttps(certificate)));
        var app = builder.Build();
        var routes = new RouteTable(api);
        var hub = new NotificationHub(api.Store, $"localhost:{port}");
        app.Use(hub.HandSettings);
        app.Map("/api/{**path}", (HttpContext context) => routes.Serve(context));
        app.MapMethods($"/{NotificationHub.Name}/installations/{{id}}", ["PUT", "GET", "DELETE"], hub.Serve);
        app.StartAsync().GetAwaiter().GetResult();
        return new TelviNixServer(app, port, certificate, dataDirectory, api);
    }

    public void Dispose()
    {
        app.StopAsync().GetAwaiter().GetResult();
        ((IDisposable)app).Dispose();
    }

    /// <summary>
    /// The host takes no signals of the process (the console program stops on them, a test process ends as it
    /// would): it runs from Start to Dispose.
    /// </summary>
    private sealed class ProcessLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static X509Certificate2 CreateCertificate()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        names.AddIpAddress(IPAddress.Loopback);
        names.AddIpAddress(IPAddress.IPv6Loopback);
        request.CertificateExtensions.Add(names.Build());
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
        request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }
}
