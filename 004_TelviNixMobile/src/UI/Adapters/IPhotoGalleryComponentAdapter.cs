/*
 * Photo gallery component. Logic sets the images, the title and the limit flag. The view reports
 * taking, picking, viewing, deleting and selection changes through callbacks, and exposes the
 * selected images.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IPhotoGalleryComponentAdapter
{
    string? ViewTitle { set; }
    IEnumerable<ActionMediaFile>? ActionImages { set; }
    IEnumerable<ActionMediaFile>? SelectedImages { get; }
    Func<ActionMediaFile, Task>? ViewPhoto { set; }
    Func<Task>? TakePhoto { set; }
    Func<Task>? PickPhoto { set; }
    Action? OnSelectionChanged { set; }
    bool ShowContextualMenu { set; }
    void DeselectAll();
    Action? CancelSelections { set; }
    Func<Task>? DeleteSelections { set; }
    /// <summary>
    /// Flag from logic telling the view that the photo limit has been reached.
    /// </summary>
    bool AtMaxPhotos { set; }
    string? Instructions { set; }
}
