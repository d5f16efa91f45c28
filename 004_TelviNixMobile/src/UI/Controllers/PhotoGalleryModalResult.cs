namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// What the photo gallery modal hands back: whether it was closed with Done or cancelled.
/// </summary>
public class PhotoGalleryModalResult
{
    public bool IsCancelled { get; private init; }

    public static PhotoGalleryModalResult FromSuccess() => new() { IsCancelled = false };

    public static PhotoGalleryModalResult FromCancelled() => new() { IsCancelled = true };
}
