using System.Collections.Concurrent;
using System.Reflection;
using ISecureStorage = Microsoft.Maui.Storage.ISecureStorage;
using SecureStorage = Microsoft.Maui.Storage.SecureStorage;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Tests.Infrastructure.Host;

/// <summary>The device's documents folder: a folder of the test's own.</summary>
public sealed class TempFileSystem(string folder) : IFileSystem
{
    public string DataPath => folder;

    public string PhotosPath => Path.Combine(folder, "Photos");
}

/// <summary>The device's connectivity, set by the test (online by default).</summary>
public sealed class HostNetwork : INetworkStatusMonitor
{
    public bool IsOnline { get; set; } = true;

    public bool IsOffline => !IsOnline;

    public void StartMonitoringNetwork(Action onNetworkStatusChange)
    {
    }

    public void StopMonitoringNetwork()
    {
    }
}

/// <summary>
/// The device's secure key store, kept in memory. MAUI's plain net10.0 build has none (every call
/// throws), so it is installed as SecureStorage.Default unless a working one is already there.
/// </summary>
public sealed class MemorySecureStorage : ISecureStorage
{
    private static readonly ConcurrentDictionary<string, string> Values = new();

    public static void Install()
    {
        try
        {
            SecureStorage.Default.GetAsync("probe").GetAwaiter().GetResult();
        }
        catch (Exception)
        {
            typeof(SecureStorage).GetField("defaultImplementation", BindingFlags.NonPublic | BindingFlags.Static)!
                .SetValue(null, new MemorySecureStorage());
        }
    }

    public static void Clear() => SecureStorage.Default.RemoveAll();

    public Task<string> GetAsync(string key) => Task.FromResult(Values.TryGetValue(key, out var value) ? value : null);

    public Task SetAsync(string key, string value)
    {
        Values[key] = value;
        return Task.CompletedTask;
    }

    public bool Remove(string key) => Values.TryRemove(key, out _);

    public void RemoveAll() => Values.Clear();
}

/// <summary>
/// The app's preferences (BasePreferencesManager) with the host parts that AndroidPreferencesManager
/// takes from the running device: the default host from config.json, the app version and user agent.
/// </summary>
public sealed class HostPreferencesManager(IPropertiesReader propertiesReader) : BasePreferencesManager(propertiesReader)
{
    public override string InstallFlag { get; set; }

    public override string UserAgent => "TAMobile/1.0 (Android/14; :Test)";

    public override string AppVersion => "1.0";

    protected override T GetDefaultFor<T>(string key) =>
        key == "host_name" ? (T)(object)propertiesReader.DefaultHostname : default;
}

/// <summary>
/// A host service or screen of the device (navigation, an action's screen, push registration): records
/// each call with its arguments and answers with the value the test set for that member, or a default
/// (a completed task, null, false, 0).
/// </summary>
public class HostRecorder<T> : DispatchProxy where T : class
{
    public List<string> Calls { get; } = new();

    public List<object[]> Arguments { get; } = new();

    public Dictionary<string, object> Answers { get; } = new();

    public T Instance { get; private set; }

    public static HostRecorder<T> Create()
    {
        var instance = DispatchProxy.Create<T, HostRecorder<T>>();
        var recorder = (HostRecorder<T>)(object)instance;
        recorder.Instance = instance;
        return recorder;
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var name = method.Name.StartsWith("get_") ? method.Name[4..] : method.Name;
        lock (Calls)
        {
            Calls.Add(name);
            Arguments.Add(args);
        }

        if (Answers.TryGetValue(name, out var answer)) return answer;
        var type = method.ReturnType;
        if (type == typeof(Task)) return Task.CompletedTask;
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
        {
            var result = type.GetGenericArguments()[0];
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(result)
                .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
        }

        return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
    }
}

/// <summary>
/// The Bluetooth or network link to a printer: keeps what is written, answers reads from the replies
/// the test queues (nothing when none is left), and can refuse writes after a number of them.
/// </summary>
public sealed class PrinterLink : IDeviceConnection
{
    public List<byte[]> Written { get; } = new();

    public Queue<byte[]> Replies { get; } = new();

    public int? FailWritesAfter { get; set; }

    public bool IsNotConnected { get; set; }

    public bool Open() => true;

    public bool Write(byte[] pageBytes)
    {
        if (Written.Count >= FailWritesAfter) return false;
        Written.Add(pageBytes);
        return true;
    }

    public byte[] Read(int maxLength, int timeoutMs = 1000) => Replies.Count > 0 ? Replies.Dequeue() : Array.Empty<byte>();

    public void FlushInputStream()
    {
    }

    public void Close()
    {
    }

    public void Dispose()
    {
    }
}
