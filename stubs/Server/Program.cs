// Stand-in of the app's server: the console program. dotnet run --project stubs/Server -- [--port N] [--data DIR]
// The port defaults to the one of the app's host name setting (config.json's DefaultHostname), the data folder to
// stubs/Server/data; it runs until it is stopped (Ctrl+C or a termination signal).
using TelviNix.Mobile.Api;
using TelviNix.Server;

var options = args.Select((arg, index) => (arg, value: index + 1 < args.Length ? args[index + 1] : null)).ToList();
var port = options.Where(o => o.arg == "--port").Select(o => int.Parse(o.value)).FirstOrDefault();
var data = options.Where(o => o.arg == "--data").Select(o => o.value).FirstOrDefault();
if (port == 0)
{
    var config = File.ReadAllText(Path.Combine(TelviNixServer.ProjectDirectory, "../../006_TelviNixMobileUIDroid/Assets/config.json"));
    var hostname = ServiceStack.Text.JsonObject.Parse(config).Object("Common")["DefaultHostname"];
    port = int.Parse(hostname.Split(':')[1]);
}

// The JSON as the app writes and reads it.
ApiConfig.Configure();
using var server = TelviNixServer.Start(port, Path.GetFullPath(data ?? Path.Combine(TelviNixServer.ProjectDirectory, "data")));
Console.WriteLine($"Listening on https://{server.Hostname}/api/ (data: {server.DataDirectory})");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stop.Set();
};
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
stop.Wait();
