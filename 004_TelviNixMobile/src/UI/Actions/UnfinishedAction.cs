using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Used to store a single instance of an action day that was paused for later completion.
/// </summary>
public class UnfinishedAction : ICachable
{
    /// <summary>
    /// Saved pauses record the DataVersion they were written with, so v2 properties can be told
    /// apart from v1 data that never had them.
    /// </summary>
    public const int CurrentDataVersion = 2;

    /// <inheritdoc />
    public int DataVersion { get; set; }

    // v1 properties:
    public ActionState ActionState { get; set; }
    public List<AssetEntry> UnsavedAssets { get; set; }
    public List<ContainerEntry> UnsavedContainers { get; set; }
    public List<OrderItem> UnsavedOrderItems { get; set; }

    // v2 properties:
    public string StoredPath { get; set; }
    /// <summary>
    /// Added in v2 with StoredPath and CurrentDynamicForm, so an entry saved at version 1 holds no
    /// value for these.
    /// </summary>
    public Infrastructure.Interfaces.MobileViews CurrentView { get; set; }
    public DynamicForm CurrentDynamicForm { get; set; }
}
