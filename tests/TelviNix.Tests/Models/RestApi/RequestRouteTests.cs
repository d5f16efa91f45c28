using System.Net;
using System.Net.Sockets;
using System.Text;
using ServiceStack;
using TelviNix.RestApi.Interface.Models;
using Xunit;

namespace TelviNix.Tests.Models.RestApi;

/// <summary>
/// The requests that the jobs' DTOs become on the wire, against a loopback server: the online
/// lookup of a scanned tag and the download of the live database.
/// </summary>
public class RequestRouteTests
{
    private sealed record Received(string Method, string RawUrl, string Body);

    private static async Task<(Received received, T result)> Exchange<T>(Func<JsonServiceClient, Task<T>> send, byte[] response)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var serving = Task.Run(async () =>
        {
            var context = await listener.GetContextAsync();
            using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
            var received = new Received(context.Request.HttpMethod, context.Request.RawUrl, await reader.ReadToEndAsync());
            await context.Response.OutputStream.WriteAsync(response);
            context.Response.Close();
            return received;
        });

        var result = await send(new JsonServiceClient($"http://127.0.0.1:{port}"));

        return (await serving, result);
    }

    [Fact]
    public async Task ScannedTagIsLookedUpOnlineInThePathOfItsRoute()
    {
        var request = new AssetsByTag { Tag = "AB 12/3", Fields = new List<string> { "tag", "volume" }, IncludeContainerChildren = true };

        var (received, result) = await Exchange(c => c.GetAsync(request), Encoding.UTF8.GetBytes("""{"TotalRows":1,"Rows":[{"TId":7,"Tag":"AB 12/3"}]}"""));

        Assert.Equal("GET", received.Method);
        Assert.StartsWith("/assets/tags/AB%2012%2F3?", received.RawUrl);
        Assert.Contains("Fields=tag%2Cvolume", received.RawUrl);
        Assert.Contains("IncludeContainerChildren=true", received.RawUrl);
        Assert.DoesNotContain("Tag=", received.RawUrl);
        Assert.Equal(7, Assert.Single(result.Rows).TId);
    }

    [Fact]
    public async Task LiveDatabaseIsPostedForAndReadAsRawBytes()
    {
        var request = new MobileDatabaseSmartphoneLiveRequest { ServicingLocation = 4, InvoiceStrsToRelease = new List<string> { "INV1" } };
        var file = new byte[] { 0x53, 0x51, 0x4c, 0x00, 0xff };

        var (received, result) = await Exchange(c => c.PostAsync(request), file);

        Assert.Equal("POST", received.Method);
        Assert.Equal("/mobiledatabases/smartphone/live", received.RawUrl);
        Assert.Contains("\"InvoiceStrsToRelease\":[\"INV1\"]", received.Body);
        Assert.Contains("\"ServicingLocation\":4", received.Body);
        Assert.Equal(file, result);
    }
}
