/*
 * Supplies workflow JSON by reading three bundled asset files, one per workflow kind, and
 * returning their raw text to the base repository.
 */
using System.IO;
using Android.App;
using Android.Content;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidWorkflowRepository : BaseWorkflowRepository
{
    public AndroidWorkflowRepository(IDeviceConfigManager deviceConfigManager)
        : base(deviceConfigManager)
    {
    }

    protected override string ReadWorkflowJson()
    {
        return Read("WorkflowConfig.json");
    }

    public override string ReadDynamicWorkflowJson()
    {
        return Read("DynamicWorkflowConfig.json");
    }

    protected override string ReadSecondaryWorkflowJson()
    {
        return Read("SecondaryWorkflowConfig.json");
    }

    /// <summary>
    /// Reads the whole asset on each call; Assets.Open throws if the named file is not bundled.
    /// </summary>
    private string Read(string assetFileName)
    {
        using var sr = new StreamReader(Android.App.Application.Context.Assets.Open(assetFileName));
        string json = sr.ReadToEnd();
        return json;
    }
}
