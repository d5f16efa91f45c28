using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Tests.Support;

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
/// The app's workflow repository (BaseWorkflowRepository, as AndroidWorkflowRepository) reading its
/// bundled workflow files from the strings a test gives instead of the device's assets folder.
/// </summary>
public sealed class BundledWorkflowRepository(IDeviceConfigManager deviceConfigManager, string workflowJson, string secondaryJson = "[]")
    : BaseWorkflowRepository(deviceConfigManager)
{
    protected override string ReadWorkflowJson() => workflowJson;

    public override string ReadDynamicWorkflowJson() => "[]";

    protected override string ReadSecondaryWorkflowJson() => secondaryJson;
}
