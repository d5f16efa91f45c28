/*
 * Manages the photos attached to the current action. It adds photos from the camera or the
 * gallery, removes selected ones, and opens one for viewing. The photo list and its limits live on
 * the shared AppData.CurrentAction, which this component reads and changes directly. Each new
 * photo is resized and compressed, then checked against the allowed extensions and the size limit.
 * If it passes, it is moved into the photos folder and added to the list. Crash-recovery data is
 * saved after every change. Each change ends in Refresh, which updates the title, the max state
 * and the context menu, and tells the parent whether the minimum photo count is met.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Graphics;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using IFileSystem = TelviNix.Mobile.Infrastructure.Interfaces.IFileSystem;

namespace TelviNix.Mobile.UI.Controllers;

public class PhotoGalleryComponentController : BaseComponentController<IPhotoGalleryComponentAdapter, IAdapter>
{
    private readonly INavigationProvider navigationProvider;
    private readonly FeatureToggles featureToggles;
    private readonly IFileSystem fileSystem;
    private readonly IBitmapService bitmapService;
    private readonly DeviceConfig deviceConfig;
    private readonly PhotoGalleryOptions options;
    
    /// <summary>
    /// Every access reads the current action again from AppData, so the component always acts on
    /// whichever action is current at that moment.
    /// </summary>
    private static BaseAction CurrentAction => AppData.CurrentAction;

    public PhotoGalleryComponentController(IPhotoGalleryComponentAdapter adapter, IAdapter parentAdapter, PhotoGalleryOptions options) : base(adapter, parentAdapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        // The feature toggles are read once at construction, so CompressionQuality and PhotoSize
        // do not change for the life of this component.
        featureToggles = IoC.Resolve<SettingsRepository>().GetFeatureToggles();
        fileSystem = IoC.Resolve<IFileSystem>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        bitmapService = IoC.Resolve<IBitmapService>();
        this.options = options;
    }

    /// <summary>
    /// Initialize must be called before the adapter can be used, because it connects every callback
    /// and performs the first Refresh.
    /// </summary>
    public void Initialize()
    {
        Adapter.ViewPhoto = OnLongPress;
        Adapter.TakePhoto = TakePhoto;
        Adapter.PickPhoto = PickPhoto;
        Adapter.OnSelectionChanged = SetContextMenu;
        Adapter.CancelSelections = DeselectAll;
        Adapter.DeleteSelections = DeleteSelected;
        Adapter.Instructions = GetInstructions();
        Refresh();
    }

    private void SetContextMenu()
    {
        Adapter.ShowContextualMenu = Adapter.SelectedImages.HasItems();
    }

    private string GetInstructions()
    {
        // When the minimum and maximum counts are equal, a single exact-count message replaces the
        // combined instructions.
        if (CurrentAction.MinimumMediaCount == CurrentAction.MaxMediaCount)
        {
            // A null options value fails this pattern, so it gets the action-property wording, the
            // same as the ActionProperty type.
            if (options is { PhotoGalleryModalType: not PhotoGalleryModalType.ActionProperty })
            {
                return LocalizableStrings.PhotoGalleryGenericMaxPhotosAreRequiredMessageX0.FormatUsing(CurrentAction.MaxMediaCount);
            }
            return LocalizableStrings.PhotoGalleryMaxPhotosAreRequiredMessageX0.FormatUsing(CurrentAction.MaxMediaCount);
        }
        
        var instructions = options == null || options.PhotoGalleryModalType == PhotoGalleryModalType.ActionProperty
            ? LocalizableStrings.PhotoGalleryInstructionsX0X1.FormatUsing(CurrentAction.MaxMediaCount.ToCultureString(), CurrentAction.ActionName)
            : LocalizableStrings.PhotoGalleryGenericInstructionsX0.FormatUsing(CurrentAction.MaxMediaCount.ToCultureString(), CurrentAction.ActionName);

        // The extra sentence depends on the minimum count. For example, a minimum of 1 adds the
        // single-photo sentence, 3 adds the multiple-photos sentence with "3", and 0 adds nothing.
        if (CurrentAction.MinimumMediaCount == 1)
        {
            instructions = $"{instructions} {LocalizableStrings.PhotoGallerySinglePhotoRequiredMessage}";
        }
        else if (CurrentAction.MinimumMediaCount > 1)
        {
            instructions = $"{instructions} {LocalizableStrings.PhotoGalleryMultiplePhotosRequiredMessageX0.FormatUsing(CurrentAction.MinimumMediaCount.ToCultureString())}";
        }

        return instructions;
    }

    private Task DeleteSelected()
    {
        // The selection is copied first, because DeselectAll later clears it while the files are
        // still being deleted.
        var selections = Adapter.SelectedImages.ToArray();
        // The action gets a new list without the selected items, and that list is stored before
        // any file is removed from disk.
        CurrentAction.ActionMediaFiles = CurrentAction.ActionMediaFiles.Except(selections).ToList();
        SaveCrashRecovery();
        
        foreach (var selection in selections)
        {
            // Entries with no path, or whose file is already gone, are skipped instead of failing
            // the delete.
            if (!selection.FullPath.HasValue() || !File.Exists(selection.FullPath)) continue;
            File.Delete(selection.FullPath);
        }
        
        DeselectAll();
        Refresh();

        return Task.FromResult(true);
    }

    public void DeselectAll()
    {
        Adapter.DeselectAll();
        Refresh();
    }

    private Task OnLongPress(ActionMediaFile selectedMediaFile)
    {
        // An empty placeholder tile has nothing to view, so a long press on it does nothing.
        if (selectedMediaFile.IsEmpty) return Task.CompletedTask;
        
        navigationProvider.OpenImage(ParentAdapter, selectedMediaFile.FullPath);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Capture depends on the device reporting camera support. Picking from the gallery is always
    /// attempted, and its failures are handled through the exceptions below.
    /// </summary>
    private async Task TakePhoto() => 
        await GetPhoto(MediaPicker.Default.IsCaptureSupported, 
            LocalizableStrings.CannotTakePhotosWarning, 
            LocalizableStrings.NoPhotoPermissionWarning, 
            async () => await MediaPicker.Default.CapturePhotoAsync());

    private async Task PickPhoto() => 
        await GetPhoto(true, 
            LocalizableStrings.CannotPickPhotosWarning, 
            LocalizableStrings.NoMediaPermissionWarning, 
            async () => await MediaPicker.Default.PickPhotoAsync());

    private async Task GetPhoto(bool isActionSupported, string notSupportedMessage, string noPermissionMessage, Func<Task<FileResult>> getMedia)
    {
        // The photo limit is checked before any picker opens, so a full gallery only shows a
        // toast.
        if (CurrentAction.ActionMediaFiles.Count >= CurrentAction.MaxMediaCount)
        {
            ParentAdapter.ShowToast(LocalizableStrings.AtMaxPhotosMessageX0.FormatUsing(CurrentAction.MaxMediaCount));
            return;
        }

        if (!isActionSupported)
        {
            ParentAdapter.ShowToast(notSupportedMessage);
            return;
        }

        FileResult mediaFile;
        try
        {
            mediaFile = await getMedia();
            // A null result, which happens when the user cancels the picker, returns quietly with
            // nothing added.
            if (mediaFile is null)
                return;
        }
        catch (FeatureNotSupportedException)
        {
            ParentAdapter.ShowToast(notSupportedMessage);
            return;
        }
        catch (PermissionException)
        {
            ParentAdapter.ShowToast(noPermissionMessage);
            return;
        }

        // Resizing and compressing happen before validation, so the extension and size checks
        // apply to the processed file.
        var filePath = await ResizeAndCompress(mediaFile);
        // A rejected file is not added to the list, but the view is still refreshed.
        if (await FileIsNotAllowed(filePath))
        {
            Refresh();
            return;
        }
        MoveFileToMediaFolderIfNeeded(filePath);

        // Only the file name is stored; the file itself lives in the photos folder after the move
        // above.
        CurrentAction.ActionMediaFiles.Add(new ActionMediaFile
        {
            MediaAssociationId = CurrentAction.MediaAssociationId,
            FileName = Path.GetFileName(filePath)
        });

        SaveCrashRecovery();
        Refresh();
    }

    private Task<string> ResizeAndCompress(FileResult mediaFile)
    {
        if (mediaFile is null) return Task.FromResult<string>(null);
        
        // The bitmap work runs on a background thread. The path it returns may differ from the
        // picker's original file.
        return Task.Run(async () =>
        {
            var path = await bitmapService.GetAccessibleMediaFilePath(mediaFile);
            await bitmapService.ResizeAndCompress(path, PhotoSize, CompressionQuality);
            return path;
        });
    }

    private async Task<bool> FileIsNotAllowed(string filePath)
    {
        var extension = Path.GetExtension(filePath);
        // The extension is compared as Path.GetExtension returns it, with the leading dot, for
        // example ".png".
        if (!deviceConfig.AllowablePhotoFileExtensions.Contains(extension))
        {
            var allowablePhotoExtensions = string.Join(", ", deviceConfig.AllowablePhotoFileExtensions);
            var message = LocalizableStrings.InvalidFileExtensionErrorMessage.FormatUsing(extension, allowablePhotoExtensions);
            await HandleError(message, LocalizableStrings.FileNotAllowedTitle);
            return true;
        }

        var file = new FileInfo(filePath);
        // The size limit applies to the compressed file. For example, a 6 MB capture that
        // compresses to 2 MB passes a 3 MB limit.
        if (file.Length > deviceConfig.MaxPhotoSize)
        {
            var message = LocalizableStrings.FileTooLargeErrorMessage.FormatUsing(file.Length.ToPrettyFileSize(1), deviceConfig.MaxPhotoSize.ToPrettyFileSize(1));
            await HandleError(message, LocalizableStrings.FileNotAllowedTitle);
            return true;
        }

        return false;
    }

    private async Task HandleError(string errorMessage, string title)
    {
        ParentAdapter.PlaySound(Sound.ActionNeeded);
        await ParentAdapter.ShowErrorMessageAsync(errorMessage, title);
    }
    
    // if the photo was taken using the camera then it will already be in the correct folder
    // old photos would not hit this condition
    private void MoveFileToMediaFolderIfNeeded(string filePath)
    {
        // A file that is already in the photos folder is left where it is; anything else is moved
        // there, and the folder is created if needed.
        if (Path.GetDirectoryName(filePath) == fileSystem.PhotosPath) return;

        if (!Directory.Exists(fileSystem.PhotosPath))
            Directory.CreateDirectory(fileSystem.PhotosPath);

        var fileName = Path.GetFileName(filePath);
        var newFilePath = Path.Combine(fileSystem.PhotosPath, fileName);
        File.Move(filePath, newFilePath);
    }

    /// <summary>
    /// The toggle sets the compression level; when it is unset, 92 is used.
    /// </summary>
    private int CompressionQuality => featureToggles.PhotoCompressionLevel ?? 92;

    /// <summary>
    /// The toggle is a percentage turned into a scale factor. For example, 75 becomes 0.75, and
    /// when it is unset the factor is 0.5.
    /// </summary>
    private float PhotoSize => featureToggles.PhotoSize.HasValue ? (float)featureToggles.PhotoSize / 100 : 0.5f;

    private void Refresh()
    {
        Adapter.ViewTitle = LocalizableStrings.PhotoGalleryTitleX0X1.FormatUsing(CurrentAction.ActionMediaFiles.Count, CurrentAction.MaxMediaCount);
        // AtMaxPhotos uses the same >= test as GetPhoto, so the UI and the guard agree when the
        // list reaches the maximum.
        Adapter.AtMaxPhotos = CurrentAction.ActionMediaFiles.Count >= CurrentAction.MaxMediaCount;
        Adapter.ActionImages = CurrentAction.ActionMediaFiles;
        SetContextMenu();
        Validate();
    }

    private void Validate()
    {
        // The minimum-media result goes to CanContinue on an action screen or to EnableDone in a
        // modal; any other parent type is left unchanged.
        if (ParentAdapter is IActionAdapter adapter)
        {
            adapter.CanContinue = CurrentAction.MeetsMinimumMediaRequirements;
        }
        else if (ParentAdapter is IModalAdapter modalAdapter)
        {
            modalAdapter.EnableDone = CurrentAction.MeetsMinimumMediaRequirements;
        }
    }
}
