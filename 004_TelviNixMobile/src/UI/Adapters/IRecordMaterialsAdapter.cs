/*
 * Materials recording view. Logic sets the material lines, a visibility map and flags. The view
 * reports add, select, delete, scan and cancel actions through callbacks and exposes the selected
 * materials.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IRecordMaterialsAdapter : IActionAdapter
{
    Func<Task>? AddMaterial { set; }
    List<RecordMaterials>? Lines { set; }
    MaterialsVisibilityMap? MaterialsVisibilityMap { set; }
    string? WarningMessage { set; }
    IEnumerable<RecordMaterials>? SelectedMaterials { get; }
    Func<Task>? MaterialSelected { set; }
    Func<Task>? DeleteSelected { set; }
    Func<Task>? Scan { set; }
    /// <summary>
    /// Lets logic clear the view's material selection.
    /// </summary>
    void DeselectAllMaterials();
    bool ShowContextMenu { set; }
    Action? CancelEdit { set; }
    bool CanAddMaterial { set; }
    bool RecordMaterialsInstructionsVisible { set; }
    bool AllowMultipleSelections { set; }
}
